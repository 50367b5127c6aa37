using UnityEngine;

public class GARVERIO_Intro : MonoBehaviour {

    public string NextScene;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    void PlayAudio()
    {
        this.GetComponent<AudioSource>().Play();
    }

    void LoadNextScene()
    {
        Application.LoadLevel(NextScene);
    }
}
