using UnityEngine;

public class Btn_Next : MonoBehaviour {

	public Sprite BtnUp;
	public Sprite BtnDown;
	
	public string NextSceneName;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseUp()
	{
		GetComponent<SpriteRenderer>().sprite = BtnUp;
		Application.LoadLevel(NextSceneName);
	}
	
	void OnMouseDown()
	{
		GetComponent<SpriteRenderer>().sprite = BtnDown;
	}
	
}
