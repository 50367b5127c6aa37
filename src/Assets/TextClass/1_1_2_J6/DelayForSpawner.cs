using UnityEngine;

public class DelayForSpawner : MonoBehaviour {
    // Use this for initialization
    void Start () {
	
    }
    
    // Update is called once per frame
    void Update () {
    }

    void EnableSpawner()
    {
        GameObject.Find ("CardSpawner").GetComponent<CardSpawner> ().bPause = false;
    }
}
