using UnityEngine;

public class Btn_PlaySelectGame : MonoBehaviour {
	
	public Sprite BtnUp;
	public Sprite BtnDown;
	public string[] NextSceneName;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}


	void OnMouseUp()
	{
		GetComponent<SpriteRenderer>().sprite = BtnUp;
		
		int idx = PlayerPrefs.GetInt("GameIdx", 0);
		Application.LoadLevel(NextSceneName[idx]);
	}
	
	void OnMouseDown()
	{
		GetComponent<SpriteRenderer>().sprite = BtnDown;
	}

}
