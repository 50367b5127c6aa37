/*
 * Handles the next-level button: pressing shows the down sprite, and releasing loads the scene
 * saved under "SceneForNextLevel".
 */
using UnityEngine;

public class Btn_NextLevel : MonoBehaviour {

	public Sprite BtnUp;
	public Sprite BtnDown;

	public string NextSceneName;
	private Scene Scene;

	// Use this for initialization
	void Start () {
        Scene = GameObject.Find("Scene").GetComponent<Scene>(); 
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseUp()
    {
		GetComponent<SpriteRenderer>().sprite = BtnUp;
        // The saved preference replaces any NextSceneName set in the inspector.
        NextSceneName = PlayerPrefs.GetString("SceneForNextLevel", string.Empty);
		Application.LoadLevel (NextSceneName);
	}


	void OnMouseDown(){
		GetComponent<SpriteRenderer>().sprite = BtnDown;
	}
}
