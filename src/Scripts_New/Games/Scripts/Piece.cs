using UnityEngine;

public class Piece : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void KillSelf()
	{
		DestroyObject (transform.parent.gameObject);
	}
}
