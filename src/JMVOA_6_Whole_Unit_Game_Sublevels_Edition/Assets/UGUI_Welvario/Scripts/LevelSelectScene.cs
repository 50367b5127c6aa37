/*
 * Lays out one page of level buttons for the chosen game, one page per unit, reading the game
 * index and the unit from PlayerPrefs. Start builds the page and shows each page arrow only when a
 * unit lies before or after it.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelSelectScene : Scene {
	[System.Serializable]
	public class GameInfo {
		public string SceneName;
		public int[] UnitLevelCount;
	}

	public GameInfo[] GameList;
	public GameObject LevelButton;
	public GameObject BtnPrePage;
	public GameObject BtnNextPage;
	public float ButtonOffX = 3f;
	List<GameObject> ButtonList = new List<GameObject>();

	// Use this for initialization
	public override void Start () {
		base.Start();

		GenLevelButtons();
		// The unit key holds the game index, as in "0-GameUnit"; both values default to 0.
		int GameUnit = PlayerPrefs.GetInt("" + PlayerPrefs.GetInt("GameIdx", 0) + "-GameUnit", 0);
		BtnPrePage.SetActive(GameUnit > 0);
		BtnNextPage.SetActive(GameUnit + 1 < GetCurGameUnitCount());
	}

	public int GetCurGameUnitCount() {
		return GameList[PlayerPrefs.GetInt("GameIdx", 0)].UnitLevelCount.Length;
	}

	public void GenLevelButtons() {
		// Buttons from an earlier call are destroyed first, so that a rebuilt page holds only the
		// current unit's buttons.
		foreach (GameObject obj in ButtonList) {
			Destroy(obj);
		}
		ButtonList.Clear();

		int GAME_Idx = PlayerPrefs.GetInt("GameIdx", 0);
		int GameUnit = PlayerPrefs.GetInt("" + GAME_Idx + "-GameUnit", 0);
		GameInfo Game = GameList[GAME_Idx];
		int FirstLevel = 0;
		// Skips the levels of earlier units: for J6_2's {2, 1, 1, ...}, unit 2 starts at level 3.
		for (int i = 0; i < GameUnit; i++) {
			FirstLevel += Game.UnitLevelCount[i];
		}

		int Count = Game.UnitLevelCount[GameUnit];
		for (int i = 0; i < Count; i++) {
			GameObject obj = Instantiate(LevelButton);
			obj.name = "Level" + (i + 1);
			// Centres the buttons on x 0: three buttons 3 apart sit at -3, 0 and 3.
			obj.transform.position = new Vector3((i - (Count - 1) / 2f) * ButtonOffX, 0f, 0f);
			obj.GetComponent<LevelButton>().LevelIdx = FirstLevel + i;
			obj.GetComponent<LevelButton>().SceneName = Game.SceneName;
			ButtonList.Add(obj);
		}
	}

	public void ActiveBtnPrePage() {
		BtnPrePage.SetActive(true);
	}

	public void ActiveBtnNextPage() {
		BtnNextPage.SetActive(true);
	}
}
