using UnityEngine;

public class BK_Music : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		DontDestroyOnLoad (gameObject);
		bool bPlay = (PlayerPrefs.GetInt ("PlayMusic", 1) == 1) ? true : false;
		if (!bPlay)
			GetComponent<AudioSource> ().Stop ();
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
