using UnityEngine;
using UnityEngine.UI;

public class ObjValue : MonoBehaviour {
	
	public int Value = 100;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
