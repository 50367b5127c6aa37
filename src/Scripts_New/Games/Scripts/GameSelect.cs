/*
 * Clicking a GameIcon stops every icon's highlight and animation through GameSelectScene. It then
 * lights and animates the icon's parent and saves GameIdx and GameID in PlayerPrefs. On start, the
 * scene reads the saved GameIdx (default 0), highlights that entry and re-saves its GameID, so the
 * last choice carries over between visits.
 */
using UnityEngine;

public class GameIcon : MonoBehaviour {
	
	public int GameIdx;
	public string GameID;
	public string Version = "1.0";

	// Use this for initialization
	void Start () 
	{
		PlayerPrefs.SetString(GameID + "_Version", Version);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnMouseDown()
	{
		GameSelectScene scene = GameObject.Find("Scene").GetComponent<GameSelectScene>();
		scene.StopAllAnimations();
		
		ST_Util.FindDescendantObject(transform.parent.gameObject, "Icon_bk").GetComponent<Renderer>().enabled = true;
		
		transform.parent.GetComponent<Animation>().Play();
		
		PlayerPrefs.SetInt("GameIdx", GameIdx);
		PlayerPrefs.SetString("GameID", GameID);
	}
	
}
public class GameSelectScene : Scene {
	
	public GameObject[] GameIcon;

	private int GameIdx;

	// Use this for initialization
	void Start () 
	{
		base.Start ();

		GameIdx = PlayerPrefs.GetInt("GameIdx", 0);
		
		// The saved index must fall within the GameIcon array; each entry holds its GameIcon
		// component on its first child, while the Animation is on the entry itself.
		string GameID = GameIcon[GameIdx].transform.GetChild(0).GetComponent<GameIcon>().GameID;
		PlayerPrefs.SetString("GameID", GameID);
		
		ST_Util.FindDescendantObject(GameIcon[GameIdx], "Icon_bk").GetComponent<Renderer>().enabled = true;
		GameIcon[GameIdx].GetComponent<Animation>().Play();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	
	public void StopAllAnimations()
	{
		for (int i=0; i<GameIcon.Length; i++)
		{
			ST_Util.FindDescendantObject(GameIcon[i], "Icon_bk").GetComponent<Renderer>().enabled = false;
			GameIcon[i].GetComponent<Animation>().Stop();
			GameIcon[i].GetComponent<Animation>().Rewind();
		}
	}
}
