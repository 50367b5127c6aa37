using UnityEngine;

public class Btn_Restart : MonoBehaviour {

	public Sprite BtnUp;
	public Sprite BtnDown;
	private Scene Scene;

	// Use this for initialization
	void Start () {
        Scene = GameObject.Find("Scene").GetComponent<Scene>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseUp(){
		GetComponent<SpriteRenderer>().sprite = BtnUp;
		Application.LoadLevel (Scene.LevelName);
	}


	void OnMouseDown(){
		GetComponent<SpriteRenderer>().sprite = BtnDown;
	}
}
