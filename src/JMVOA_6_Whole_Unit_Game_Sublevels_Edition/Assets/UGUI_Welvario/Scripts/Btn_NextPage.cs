/*
 * Moves the level-select screen to the next game unit on click, saves that unit per game index in
 * PlayerPrefs, rebuilds the level buttons, and hides itself once the last unit is shown.
 */
using UnityEngine;

public class Btn_NextPage : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnMouseDown() {
			int GAME_Idx = PlayerPrefs.GetInt("GameIdx", 0);
			int GameUnit = PlayerPrefs.GetInt("" + GAME_Idx + "-GameUnit", 0);
			int Count = GameObject.Find("Scene").GetComponent<LevelSelectScene>().GetCurGameUnitCount();
			if (GameUnit + 1 < Count) {
				GameUnit++;
				PlayerPrefs.SetInt("" + GAME_Idx + "-GameUnit", GameUnit);
				GameObject.Find("Scene").GetComponent<LevelSelectScene>().GenLevelButtons();
				GameObject.Find("Scene").GetComponent<LevelSelectScene>().ActiveBtnPrePage();
			}
			// Runs even when no advance happened, so with Count 3 a click at unit 1 moves to 2 and
			// then hides the button.
			if (GameUnit >= Count - 1) {
				gameObject.SetActive(false);
			}
		}
}
