/*
 * Toggles a saved "PlaySound" preference (missing means on) on each click, swapping the image
 * sprite and sending the new value to the object named "Scene".
 */
using UnityEngine;

public class Btn_Sound : MonoBehaviour {

	public Sprite SpritePlay;
	public Sprite SpriteStop;
	
	private GameObject Scene = null;

	// Use this for initialization
	void Start () {
		bool bPlaySound = PlayerPrefs.GetInt("PlaySound", 1) == 1 ? true : false;
		GetComponent<UnityEngine.UI.Image>().sprite = bPlaySound ? SpritePlay : SpriteStop;
		Scene = GameObject.Find("Scene");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnMouseDown()
	{
		bool bPlaySound = PlayerPrefs.GetInt("PlaySound", 1) == 1 ? true : false;
		bPlaySound = !bPlaySound;
		if (bPlaySound)
		{
			GetComponent<UnityEngine.UI.Image>().sprite = SpritePlay;
			PlayerPrefs.SetInt("PlaySound", 1);
		}
		else
		{
			GetComponent<UnityEngine.UI.Image>().sprite = SpriteStop;
			PlayerPrefs.SetInt("PlaySound", 0);
		}
		// Scene stays null when Start found no object named "Scene", so the message is skipped.
		if (Scene)
		{
			Scene.SendMessage("SetSoundEffect", bPlaySound);
		}
	}
}
