using UnityEngine;

public class J6_1_MissionBoard : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		Scene = GameObject.Find("Scene").GetComponent<Scene>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	Scene Scene;
	
	void StartGame()
	{
		GameObject.Find("Egg").SetActive(false);
		
		GameObject.Find("GARVERIO_PopUp").GetComponent<Renderer>().enabled = true;
		GameObject.Find("GARVERIO_PopUp").GetComponent<GARVERIO_PopUp>().Play(false);
		
	}
}
