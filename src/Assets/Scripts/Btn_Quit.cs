using UnityEngine;

public class Btn_Quit : MonoBehaviour {

    public string BackSceneName;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnMouseDown()
    {
        if( BackSceneName.Length > 0)
        {
            Application.LoadLevel(BackSceneName);
            return;
        }
        Application.Quit();
    }

}
