using UnityEngine;

public class LevelButton : MonoBehaviour {
	public int LevelIdx;
	public string SceneName;
	public Sprite BtnUp;
	public Sprite BtnDown;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseUp() {
		if (GameObject.Find("Scene").GetComponent<Scene>().bPause) return;

		PlayerPrefs.SetInt("CurLevel", LevelIdx);
		Application.LoadLevel(SceneName);
	}

	void OnMouseDown() {
	}
}
