/*
 * Base scene controller. Start reuses or creates the background music object, reads the sound
 * settings and caches the server error objects. SetLevelComplete stores progress and coins in
 * PlayerPrefs and may start the SaveGameData upload, whose failure branch needs those cached
 * objects. Subclasses override GetLevelCount, SetGameOver and StartGame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scene : MonoBehaviour {

	public GameObject BK_Music;
	public AudioClip BK_Sound;
	public bool bConnectServer;
	public bool bLevelComplete;
	public bool bGameOver;
	public bool bLetterComplete;
	public bool bPause;
	public bool bPlaySound = true;
	public string LevelName;
	public int CurLevel;
	public int CoinGetAfterCompleteLevel = 4;
	protected GameObject ServerError;
	protected GameObject BtnOK;

	// Use this for initialization
	public virtual void Start () {

		GameObject obj = GameObject.Find ("BK_Music");
		if (! obj && BK_Music != null)
		{
			// The name is set so the Find above locates this object the next time Start runs,
			// instead of creating a duplicate.
			obj = GameObject.Instantiate(BK_Music) as GameObject;
			obj.name = "BK_Music";
			bool bMusic = (PlayerPrefs.GetInt("PlayMusic", 1) == 1) ? true : false;
			if (bMusic)
			{
				// Only play once
				if (! obj.GetComponent<AudioSource>().isPlaying)
				{
					obj.GetComponent<AudioSource>().Play ();
				}
			}
			else
			{
				obj.GetComponent<AudioSource>().Pause ();
			}
		}
		// Replaces the clip and restarts it when the clip names differ; this check does not read
		// PlayMusic.
		if (obj && BK_Sound && obj.GetComponent<AudioSource>().clip.name != BK_Sound.name)
		{
			obj.GetComponent<AudioSource>().clip = BK_Sound;
			obj.GetComponent<AudioSource>().Play ();
		}

		bPlaySound = (PlayerPrefs.GetInt("PlaySound", 1) == 1) ? true : false;
		ServerError = GameObject.Find("Server Error");
		BtnOK = GameObject.Find ("Btn_OK");
	}

	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("LevelSelect");
		}
	}

	public void SetSoundEffect(bool bPlay)
	{
		bPlaySound = bPlay;
	}

	/// <summary>
	/// Example: CurLevel 2 of 5 stores CurLevel 3, and if the saved last level is below 3, it
	/// raises that value and uploads it when bConnectServer is set. On the final level, the next
	/// scene becomes GameSelect. The coin reward is added only for identity "S".
	/// </summary>
	public virtual void SetLevelComplete()
	{
		bLevelComplete = true;

		int nextLevel = CurLevel + 1;
		if (nextLevel < GetLevelCount())
		{
			PlayerPrefs.SetInt("CurLevel", nextLevel);
		}

		if (CurLevel + 1 < GetLevelCount())
		{
			string account = PlayerPrefs.GetString("Account", string.Empty);
			string key = account + "_" + LevelName + "_LastLevel";
			int lastLevel = PlayerPrefs.GetInt(key, 0);

			if (CurLevel + 1 < GetLevelCount() && (CurLevel + 1) > lastLevel)
			{
				PlayerPrefs.SetInt(key, CurLevel + 1);
				if(bConnectServer)
				{
					StartCoroutine(SaveGameData());
				}
			}
			PlayerPrefs.SetString("SceneForNextLevel", LevelName);
		}
		else
		{
			PlayerPrefs.SetString("SceneForNextLevel", "GameSelect");
		}

		// calculate coin
		string identity = PlayerPrefs.GetString("identity", string.Empty);
		if (identity == "S")
		{
			int curCoin = PlayerPrefs.GetInt("CurAddCoin", 0);
			curCoin += CoinGetAfterCompleteLevel;
			PlayerPrefs.SetInt("CurAddCoin", curCoin);
		}
	}

	public virtual void SetGameOver()
	{
	
	}

	/// <summary>
	/// Subclasses are expected to override this; the base value 1 makes every level count as the
	/// last.
	/// </summary>
	public virtual int GetLevelCount()
	{
		print("Should create scene's GetLevelCount()!");
		return 1;
	}
	
	public virtual void StartGame()
	{
		
	}

	/// <summary>
	/// Reads the key Account_GameID_LastLevel, not the LevelName key that SetLevelComplete writes.
	/// </summary>
	protected IEnumerator SaveGameData()
	{
		string GameID = PlayerPrefs.GetString("GameID", string.Empty);
		
		string Msg = "Connecting server to save last level of " + GameID;
		print(Msg);

		string Account = PlayerPrefs.GetString("Account", string.Empty);
		string ServerName = GetServerName(Account);

		string LoginURL = ServerName + "/WebExtraGame.asmx/Game_SaveUserData";
		
		// Web version and game version
		string GameVersion = PlayerPrefs.GetString(GameID + "_Version", "1.0");
		
		// LastLevel
		string key = Account + "_" + GameID + "_LastLevel";
		int LastLevel = PlayerPrefs.GetInt(key, 0);
		
		// GameData = {"Version":"1.0", "LastLevel":Number}
		string GameData = "{\"Version\":\"" + GameVersion + "\",\"LastLevel\":" + LastLevel + "}";
		print ("GameData = " + GameData);
		
		string loginURL = LoginURL + "?ACCOUNT_ID=" + Account + "&GAME_ID=" + GameID + "&GAME_STATUS=" + WWW.EscapeURL(GameData);
		print(loginURL);
		WWW loginReader = new WWW(loginURL);
		// The coroutine waits here until the request finishes.
		yield return loginReader;
		
		if (loginReader.error == null)
		{
			Debug.Log("Connecting success!\n"); 
			XMLParser xmlParser = new XMLParser();
			XMLNode xmlNode = xmlParser.Parse(loginReader.text);
			// The reply is XML whose first string node holds JSON; code "10200" with a positive
			// value means the save succeeded.
			string jsonString = xmlNode.GetValue("string>0>_text");
			var dict = MiniJSON.Json.Deserialize(jsonString) as Dictionary<string, object>;
			if (dict == null) 
			{
				Debug.Log("dict = NULL");
			} 
			else 
			{
				var errors = dict["errors"] as Dictionary<string, object>;
				if (errors["error"].ToString() == "10200") 
				{
					print ("errors = " + errors["error"].ToString());
					var values = dict["values"] as Dictionary<string, object>;
					// MiniJSON returns integers as long, so the value is unboxed as long before
					// narrowing.
					int nRet = (int)(long)values["value"];
					if (nRet > 0)	print ("Save game data successful!");
					else 			print ("Save game data failed!");
				}
				else if (errors["error"].ToString() == "10300") 
				{
					print ("Save game data failed!(10300)");
				}
			}
		}
		else
		{
			Debug.Log("Connecting failed! ==>" + loginReader.error);
			// Needs Start to have found both objects, or this throws.
			ServerError.GetComponent<Renderer>().enabled = true;	
			BtnOK.GetComponent<Renderer>().enabled = true;
			BtnOK.GetComponent<Collider2D>().enabled = true;
		}
	}

	public static string GetServerName(string Account)
	{
		if (Account.Length == 0)
		{
			return "http://cn.lordenex.example:8082";
		}
		char identity = Account[0];
		string ServerName;
		if (identity == 'A' || identity == 'B')
		{
			ServerName = "http://cn.lordenex.example:8082";
		}
		else if (identity == 'S' || identity == 'I')
		{
			ServerName = "http://tw.lordenex.example:8082";
		}
		else
		{
			string schoolcode = Account.Substring(0, 2);
			int val = int.Parse(schoolcode);
			print ("val = " + val);
			if (val <= 34)
				ServerName = "http://cn.lordenex.example:8082";
			else
				ServerName = "http://tw.lordenex.example:8082";
		}
		print ("Server name ==> " + ServerName);
		return ServerName;
	}
}
