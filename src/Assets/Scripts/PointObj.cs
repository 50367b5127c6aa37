using UnityEngine;
using UnityEngine.UI;

public class PointObj : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void KillSelf()
	{
		DestroyObject (gameObject);
	}

}
