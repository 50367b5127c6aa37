using UnityEngine;

public class CoinObj : MonoBehaviour {

    private float BeginTime;
    public float LifeTime = 1f;

	// Use this for initialization
	void Start () {
        BeginTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
        if( Time.time - BeginTime > LifeTime)
        {
            GetComponent<Rigidbody2D>().isKinematic = true;
        }
	}
}
