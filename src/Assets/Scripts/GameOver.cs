using UnityEngine;

public class GameOver : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ShowButton(){
		GameObject.Find ("Btn_Restart").GetComponent<Renderer> ().enabled = true;
		GameObject.Find ("Btn_Restart").GetComponent<Collider2D> ().enabled = true;
	}
}
