/*
 * Runs one quiz level of a spelling game. Start turns the saved or test level into a unit and
 * level inside UnitList, sets the countdown from the level type, and fills CurQuizIdxList with
 * repeated quiz indices. GenNextQuiz picks a random remaining entry and shows it as a full word, a
 * partly blanked word or a picture. Typed letters arrive through AddToCurString, which calls
 * GuessRight or GuessWrong. GuessRight removes the entry and lights a star, and once QuizCount
 * reaches zero the next GenNextQuiz call completes the level; sounds rotate through the object's
 * AudioSources.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class J6_2_Scene : Scene {
	[System.Serializable]
	public class LevelInfo {
		public int Type;
		public string[] QuizList;
		public int FakeBegin;
		public int FakeEnd;
	}

	[System.Serializable]
	public class UnitInfo {
		public LevelInfo[] LevelList;
	}

	public AudioClip Unit_BK_Sound;
	public Sprite[] QuizSpriteList;
	public AudioClip[] QuizSoundList;
	/// <summary>
	/// Filled in Start from QuizSpriteList names, so it must be at least as long; index i in
	/// sprites, sounds and strings refers to the same quiz.
	/// </summary>
	public string[] QuizStringList;
	public GameObject WordObj;
	public GameObject LetterObj;
	public GameObject MinusTimeObj;
	GameObject Timer;
	public Sprite[] LetterSpriteList;
	List<GameObject> LightList = new List<GameObject>();
	/// <summary>
	/// Card0 to Card2, found in Start; GenNextQuiz hides them and clears their text each round.
	/// </summary>
	GameObject[] CardList = new GameObject[3];
	public int CurQuizIdx;
	int CurQuizIdxListIdx;
	string CurString = string.Empty;
	public AudioClip OhNoSound;
	public AudioClip DongSound;
	public AudioClip GoodJobSound;
	public AudioClip TryAgainSound;
	public AudioClip CheersSound;
	/// <summary>
	/// All AudioSources on this object, used round-robin by PlaySound; CurAudioSourceIdx is the one
	/// configured and played next.
	/// </summary>
	AudioSource[] audios;
	int CurAudioSourceIdx;
	public Sprite[] BK_PicList;
	/// <summary>
	/// Remaining quiz entries, where one quiz index can appear several times; it must be answered
	/// that many times, and GuessRight removes one entry per correct answer.
	/// </summary>
	public List<int> CurQuizIdxList;
	public Sprite StarSprite;
	LevelInfo li;

	/// <summary>
	/// When set, Start uses TEST_LEVEL instead of the saved CurLevel.
	/// </summary>
	public bool bTEST_LEVEL = false;
	public int TEST_LEVEL = 0;
	public UnitInfo[] UnitList;

	void Start () {
		base.Start();

		if (bTEST_LEVEL) {
			CurLevel = TEST_LEVEL;
		} else {
			CurLevel = PlayerPrefs.GetInt("CurLevel", 0);
		}
		
		// Clamps a saved level past the end to the last level, e.g. 12 total levels and a saved 15
		// gives 11.
		if (CurLevel >= GetTotalLevels()) CurLevel = GetTotalLevels() - 1;
		print("CurLevel = " + CurLevel);

		li = GetLevelInfo(CurLevel);
		// Quiz text is the sprite name after the first underscore, e.g. "03_apple" gives "apple";
		// a name without an underscore is used whole because IndexOf returns -1. This must run
		// before the quiz list is built, since GetQuizSpriteIdx matches against these strings.
		for (int i = 0; i < QuizSpriteList.Length; i++) {
			int idx = QuizSpriteList[i].name.IndexOf("_") + 1;
			QuizStringList[i] = QuizSpriteList[i].name.Substring(idx);
		}

		// From unit index 6 on, switches the BK_Music object to Unit_BK_Sound only when a
		// different clip is set, so reloading the scene does not restart that music.
		if (GetUnitNum(CurLevel) >= 6) {
			GameObject obj = GameObject.Find("BK_Music");
			if (obj && BK_Sound) {
				if (obj.GetComponent<AudioSource>().clip.name != Unit_BK_Sound.name) {
					obj.GetComponent<AudioSource>().clip = Unit_BK_Sound;
					obj.GetComponent<AudioSource>().Play();
				}
			}
		}

		// Unit labels are offset by 5, so unit index 0 shows "Unit 5"; levels are shown one-based.
		GameObject.Find("Unit").GetComponent<UnityEngine.UI.Text>().text = "Unit " + (GetUnitNum(CurLevel) + 5);
		GameObject.Find("Level").GetComponent<UnityEngine.UI.Text>().text = "Level " + (GetLevelNum(CurLevel) + 1).ToString();

		// Types 0, 1 and 2 get 120, 150 and 180 seconds; any other type keeps 210.
		int TotalCountdownTime = 210;
		switch (li.Type) {
		case 0:
			TotalCountdownTime = 120;
			break;
		case 1:
			TotalCountdownTime = 150;
			break;
		case 2:
			TotalCountdownTime = 180;
			break;
		}
		GameObject MissionBoard = GameObject.Find("MissionBoard");
		ST_Util.FindDescendantObject(MissionBoard, "Mission_Timer").GetComponent<Timer>().SetTime(TotalCountdownTime);

		// Kind cycles 0, 1, 2 with the global level and selects both the background sprite and
		// which GARVERIO object is used.
		int Kind = CurLevel % 3;

		GameObject.Find("BK").GetComponent<SpriteRenderer>().sprite = BK_PicList[CurLevel % 3];

		// Three quizzes give 3+3+4 entries, four give 2+3+2+3 and five give 2 each, so all three
		// cases make ten entries, matching Star0 to Star9 set by GuessRight; other lengths add
		// nothing here.
		int quizIdx = 0;
		switch (li.QuizList.Length) {
		case 3:
			quizIdx = GetQuizSpriteIdx(li.QuizList[0]);
			CurQuizIdxList.Add(quizIdx);
			CurQuizIdxList.Add(quizIdx);
			CurQuizIdxList.Add(quizIdx);

			quizIdx = GetQuizSpriteIdx(li.QuizList[1]);
			CurQuizIdxList.Add(quizIdx);
			CurQuizIdxList.Add(quizIdx);
			CurQuizIdxList.Add(quizIdx);

			quizIdx = GetQuizSpriteIdx(li.QuizList[2]);
			CurQuizIdxList.Add(quizIdx);
			CurQuizIdxList.Add(quizIdx);
			CurQuizIdxList.Add(quizIdx);
			CurQuizIdxList.Add(quizIdx);
			break;
		case 4:
			quizIdx = GetQuizSpriteIdx(li.QuizList[0]);
			CurQuizIdxList.Add(quizIdx);
			CurQuizIdxList.Add(quizIdx);

			quizIdx = GetQuizSpriteIdx(li.QuizList[1]);
			CurQuizIdxList.Add(quizIdx);
			CurQuizIdxList.Add(quizIdx);
			CurQuizIdxList.Add(quizIdx);

			quizIdx = GetQuizSpriteIdx(li.QuizList[2]);
			CurQuizIdxList.Add(quizIdx);
			CurQuizIdxList.Add(quizIdx);

			quizIdx = GetQuizSpriteIdx(li.QuizList[3]);
			CurQuizIdxList.Add(quizIdx);
			CurQuizIdxList.Add(quizIdx);
			CurQuizIdxList.Add(quizIdx);
			break;
		case 5:
			quizIdx = GetQuizSpriteIdx(li.QuizList[0]);
			CurQuizIdxList.Add(quizIdx);
			CurQuizIdxList.Add(quizIdx);

			quizIdx = GetQuizSpriteIdx(li.QuizList[1]);
			CurQuizIdxList.Add(quizIdx);
			CurQuizIdxList.Add(quizIdx);

			quizIdx = GetQuizSpriteIdx(li.QuizList[2]);
			CurQuizIdxList.Add(quizIdx);
			CurQuizIdxList.Add(quizIdx);

			quizIdx = GetQuizSpriteIdx(li.QuizList[3]);
			CurQuizIdxList.Add(quizIdx);
			CurQuizIdxList.Add(quizIdx);

			quizIdx = GetQuizSpriteIdx(li.QuizList[4]);
			CurQuizIdxList.Add(quizIdx);
			CurQuizIdxList.Add(quizIdx);
			break;
		}
		// QuizCount is the number of correct answers still needed.
		QuizCount = CurQuizIdxList.Count;

		Timer = GameObject.Find("Timer");
		Timer.GetComponent<Timer>().TimeCount = TotalCountdownTime;
		Timer.GetComponent<Timer>().SetTime(TotalCountdownTime);
		// A zero limit disables the countdown and shows 00:00.
		Timer.GetComponent<Timer>().enabled = (TotalCountdownTime > 0);
		if (TotalCountdownTime == 0) {
			Timer.GetComponent<UnityEngine.UI.Text>().text = "00:00";
		}
		
		audios = GetComponents<AudioSource>();
		
		GARVERIO = GameObject.Find("GARVERIO" + Kind.ToString());
		
		// The hang balls stay frozen until MoveHangBall gives them speed.
		GameObject.Find("Hang Ball").GetComponent<Animator>().speed = 0;
		GameObject.Find("Hang Ball2").GetComponent<Animator>().speed = 0;

		QuizPic = GameObject.Find("QuizPic");
		QuizTextZone = GameObject.Find("QuizTextZone");
		AnsZone = GameObject.Find("AnsZone");
		
		for (int i = 0; i < 3; i++) {
			CardList[i] = GameObject.Find("Card" + i.ToString());
		}
	}

	void Update() {
		// Escape leaves for level select at any time, even after game over or completion.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel("LevelSelect");
		}

		if (bLevelComplete) return;
		if (bGameOver) return;

	}

	public void GenNextQuiz() {
		// The level ends here, on the request after the last correct answer, not inside
		// GuessRight.
		if (QuizCount == 0) {
			SetLevelComplete();
			return;
		}

		if (bGameOver) return;

		GARVERIO.GetComponent<J6_2_GARVERIO>().ChangeToFingerSpriteList();

		// The decoy pool is the inclusive FakeBegin..FakeEnd range without the chosen quiz; range
		// 4..7 with quiz 5 leaves 4, 6, 7.
		CurFakeIdxList.Clear();
		
		for (int i = li.FakeBegin; i <= li.FakeEnd; i++) {
			CurFakeIdxList.Add(i);
		}
		
		// Hides all three cards and destroys the word left in each card's TextZone from the
		// previous round.
		for (int i = 0; i < 3; i++) {
			CardList[i].GetComponent<Renderer>().enabled = false;
			ST_Util.FindDescendantObject(CardList[i], "Pic").GetComponent<Renderer>().enabled = false;
			
			GameObject o = ST_Util.FindDescendantObject(CardList[i], "TextZone");
			if (o.transform.childCount > 0) Destroy(o.transform.GetChild(0).gameObject);
		}

		// Picking a list position rather than a quiz weights quizzes by how many entries they
		// still have; the position is kept so GuessRight removes exactly this entry.
		CurQuizIdxListIdx = Random.Range(0, CurQuizIdxList.Count);
		CurQuizIdx = CurQuizIdxList[CurQuizIdxListIdx];
		CurFakeIdxList.Remove(CurQuizIdx);
		CurQuizText = QuizStringList[CurQuizIdx];
		print("CurQuizText = " + CurQuizText);
		PlayCurQuizSound();

		if (li.Type == 0 || li.Type == 1) {
			if (QuizTextZone.transform.childCount > 0) Destroy(QuizTextZone.transform.GetChild(0).gameObject);

			string QuizText = CurQuizText;

			// Blanks Random.Range(1, length/2) positions (upper bound exclusive), chosen with
			// repeats and skipping spaces; for "apple" that is exactly one underscore.
			if (li.Type == 1) {
				StringBuilder sb = new StringBuilder(QuizText);
				int Count = Random.Range(1, QuizText.Length / 2);
				for (int i = 0; i < Count; i++) {
					int idx = Random.Range(0, QuizText.Length);
					if (sb[idx] != ' ') sb[idx] = '_';
				}
				QuizText = sb.ToString();
			}

			GameObject Word = ST_Util.MakeWord(WordObj, LetterObj, QuizText, LetterSpriteList, new Color(0, 0, 0, 0), 0.1f, 0f, false);

			// Scales the word uniformly to fit the zone: if it is proportionally wider than the
			// zone, width decides, otherwise height. A 4x1 zone with an 8x1 word gives 0.5; with a
			// 2x1 word it gives 1.
			Bounds zoneBounds = QuizTextZone.GetComponent<Renderer>().bounds;
			float zoneAspect = zoneBounds.size.x / zoneBounds.size.y;
			Bounds wordBounds = ST_Util.GetMaxBounds(Word, false);
			float wordAspect = wordBounds.size.x / wordBounds.size.y;

			float scale = 1f;
			if (wordAspect > zoneAspect) {
				scale = zoneBounds.size.x / wordBounds.size.x;
			} else {
				scale = zoneBounds.size.y / wordBounds.size.y;
			}
			Word.transform.localScale = new Vector3(scale, scale, 1f);
			Word.transform.SetParent(QuizTextZone.transform);

			Animation[] anims = Word.GetComponentsInChildren<Animation>();
			foreach (Animation a in anims) {
				a.Play("QuizLetter_FadeIn");
			}
		} else {
			// Picture levels: the sprite starts fully transparent and the animation on QuizPic is
			// then played.
			QuizPic.GetComponent<SpriteRenderer>().sprite = QuizSpriteList[CurQuizIdx];
			QuizPic.GetComponent<Renderer>().enabled = true;
			QuizPic.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
			QuizPic.GetComponent<Animation>().Play();
		}
		GameObject.Find("DelayForSpawner").GetComponent<Animation>().Play();
	}

	public void GenString(bool bReGen = true) {
		// With bReGen false the current list entry is reused; the method shows that quiz's
		// picture, clears the typed text and draws a fully masked answer word.
		if (bReGen) CurQuizIdxListIdx = Random.Range(0, CurQuizIdxList.Count);
		CurQuizIdx = CurQuizIdxList[CurQuizIdxListIdx];
		if (CurQuizIdx < 0 || CurQuizIdx >= QuizStringList.Length) {
			print("CurQuizIdxListIdx = " + CurQuizIdxListIdx);
			print("CurQuizIdx = " + CurQuizIdx);
		}
		print("QuizString = " + QuizStringList[CurQuizIdx]);

		GameObject.Find("QuizPic").GetComponent<SpriteRenderer>().sprite = QuizSpriteList[CurQuizIdx];

		CurString = string.Empty;
		print("CurString = " + CurString);

		ModifyQuizStringObj();
	}

	void AddStar() {
		print("CurQuizIdxList.count = " + CurQuizIdxList.Count);
		// The star index grows as entries are removed, e.g. 5 entries left gives Star2.
		int idx = 8 - CurQuizIdxList.Count - 1;
		print("idx = " + idx);
		GameObject.Find("Star" + idx).GetComponent<SpriteRenderer>().enabled = true;
	}

	public void MoveHangBall() {
		GameObject.Find("Hang Ball").GetComponent<Animator>().speed = 0.25f;
		// A random normalized start time makes each ball begin at a different point of its
		// animation.
		GameObject.Find("Hang Ball").GetComponent<Animator>().Play("Hang Ball", -1, Random.Range(0f, 1f));
		GameObject.Find("Hang Ball2").GetComponent<Animator>().speed = 0.25f;
		GameObject.Find("Hang Ball2").GetComponent<Animator>().Play("Hang Ball2", -1, Random.Range(0f, 1f));

		GARVERIO.GetComponent<Animation>().Play();
	}

	public override void StartGame() {
		bPause = false;
		GameObject.Find("MissionBoard").SetActive(false);

		GenNextQuiz();
	}

	public override void SetLevelComplete() {
		base.SetLevelComplete();

		GameObject o;

		// Compares with the global level count, so only the last level of the last unit shows
		// AllLevelCleared.
		if (CurLevel + 1 < GetLevelCount()) {
			o = GameObject.Find("LevelComplete");
		} else {
			o = GameObject.Find("AllLevelCleared");
		}
		o.GetComponent<Animation>().Play();

		PlayCheers();
	}

	public override void SetGameOver() {
		Timer.GetComponent<Timer>().SetTime(0);
		bGameOver = true;
	}

	public void PlayCheers() {
		GetComponent<DropPieces>().Play();
		PlayCheersSound();
	}

	void PlaySound() {
		// With sound off, the clip and volume set by the caller stay on the current source and the
		// index does not advance.
		if (!bPlaySound) return;

		audios[CurAudioSourceIdx].Play();
		// Advances round-robin, e.g. with 3 sources 0, 1, 2, 0, so consecutive sounds go to
		// different sources.
		CurAudioSourceIdx = (CurAudioSourceIdx + 1) % audios.Length;
	}

	public void PlayOhNoSound(float volume = 1f) {
		// Each Play method configures the source PlaySound will use next, then plays it.
		audios[CurAudioSourceIdx].volume = volume;
		audios[CurAudioSourceIdx].clip = OhNoSound;
		PlaySound();
	}

	public void PlayDongSound(float volume = 1f) {
		audios[CurAudioSourceIdx].volume = volume;
		audios[CurAudioSourceIdx].clip = DongSound;
		PlaySound();
	}

	public void PlayGoodJobSound(float volume = 1f) {
		audios[CurAudioSourceIdx].volume = volume;
		audios[CurAudioSourceIdx].clip = GoodJobSound;
		PlaySound();
	}

	public void PlayTryAgainSound(float volume = 1f) {
		audios[CurAudioSourceIdx].volume = volume;
		audios[CurAudioSourceIdx].clip = TryAgainSound;
		PlaySound();
	}

	public void PlayCheersSound() {
		audios[CurAudioSourceIdx].volume = 1f;
		audios[CurAudioSourceIdx].clip = CheersSound;
		PlaySound();
	}

	public void PlayQuizSound(int QuizIdx, float volume = 1f) {
		audios[CurAudioSourceIdx].volume = volume;
		audios[CurAudioSourceIdx].clip = QuizSoundList[QuizIdx];
		PlaySound();
	}

	public void PlayCurQuizSound() {
		PlayQuizSound(CurQuizIdx);
	}

	public override int GetLevelCount() {
		return GetTotalLevels();
	}

	public int GetTotalLevels() {
		int ret = 0;
		for (int i = 0; i < UnitList.Length; i++) {
			ret += UnitList[i].LevelList.Length;
		}
		return ret;
	}

	int GetUnitNum(int Level) {
		int ret = 0;
		// Subtracts each unit's level count until the remainder fits; with units of 4 and 3
		// levels, global level 5 gives unit 1, and GetLevelNum gives level 1.
		for (ret = 0; ret < UnitList.Length; ret++) {
			if (UnitList[ret].LevelList.Length > Level) break;
			Level -= UnitList[ret].LevelList.Length;
		}
		return ret;
	}

	int GetLevelNum(int Level) {
		int ret = 0;
		for (ret = 0; ret < UnitList.Length; ret++) {
			if (UnitList[ret].LevelList.Length > Level) break;
			Level -= UnitList[ret].LevelList.Length;
		}
		// Same walk as GetUnitNum, returning the remainder within the unit instead of the unit
		// index.
		return Level;
	}

	public LevelInfo GetLevelInfo(int Level) {
		int i = 0;
		for (i = 0; i < UnitList.Length; i++) {
			if (UnitList[i].LevelList.Length > Level) {
				return UnitList[i].LevelList[Level];
			}
			Level -= UnitList[i].LevelList.Length;
		}
		return UnitList[i].LevelList[0];
	}
	
	int GetQuizSpriteIdx(string str) {
		// Linear search over the strings built in Start; returns -1 when nothing matches.
		for (int i = 0; i < QuizSpriteList.Length; i++) {
			if (str == QuizStringList[i]) {
				return i;
			}
		}
		return -1;
	}

	public Sprite GetQuizSprite(int idx) {
		return QuizSpriteList[idx];
	}

	void ModifyQuizStringObj() {
		// Every non-space character, hyphens and punctuation included, becomes '_', except that
		// for quiz indices 41 and 42 the first character stays visible. OriQuizWord and
		// CurQuizWord both start as this masked form.
		string QuizString = QuizStringList[CurQuizIdx];
		StringBuilder sb = new StringBuilder(QuizString);
		for (int i = 0; i < QuizString.Length; i++) {
			if (sb[i] == ' ') continue;
			sb[i] = '_';
		}
		if (CurQuizIdx == 41 || CurQuizIdx == 42) {
			sb[0] = QuizString[0];
		}
		QuizString = sb.ToString();
		OriQuizWord = QuizString;
		CurQuizWord = QuizString;
		MakeQuizWord(QuizString);
	}

	string OriQuizWord;
	string CurQuizWord;
	GameObject AnsZone;
	GameObject GARVERIO;

	public List<int> CurFakeIdxList;

	int QuizCount;
	bool bModifyQuiz;

	void MakeQuizWord(string str, int PreColorIdx = -1) {
		Color c1, c2;
		// Without PreColorIdx every letter gets the 255,158,118 tint; with it, the first
		// PreColorIdx letters (the typed part) are white and the rest tinted.
		if (PreColorIdx == -1) {
			c1 = new Color32(255, 158, 118, 255);
			c2 = new Color32(255, 255, 255, 255);
			PreColorIdx = str.Length;
		} else {
			c2 = new Color32(255, 158, 118, 255);
			c1 = new Color32(255, 255, 255, 255);
		}

		// AnsZone holds a single answer word; the old one is destroyed before the new one is
		// parented.
		if (AnsZone.transform.childCount > 0) Destroy(AnsZone.transform.GetChild(0).gameObject);
		GameObject Word = MakeWord(WordObj, LetterObj, str, LetterSpriteList, c1, PreColorIdx, c2, 0.1f, 0f, false);
		Word.transform.position = AnsZone.transform.position;

		Bounds zoneBounds = AnsZone.GetComponent<Renderer>().bounds;
		Bounds wordBounds = ST_Util.GetMaxBounds(Word, false);
		float zoneAspect = zoneBounds.size.x / zoneBounds.size.y;
		float wordAspect = wordBounds.size.x / wordBounds.size.y;

		float scale = 1f;
		if (wordAspect > zoneAspect) {
			scale = zoneBounds.size.x / wordBounds.size.x;
		} else {
			scale = zoneBounds.size.y / wordBounds.size.y;
		}
		Word.transform.localScale = new Vector3(scale, scale, 1f);
		Word.transform.SetParent(AnsZone.transform);
	}

	public string CurQuizText;

	public void AddToCurString(string s, Vector3 BrokenHeartPos) {
		// Compares s case-insensitively with the next expected character. A match appends the
		// quiz's own character, so the case shown follows the quiz; a mismatch appends s as typed
		// and calls GuessWrong without redrawing.
		string OriQuizStr = QuizStringList[CurQuizIdx];

		bool bWrong = false;
		bool bComplete = false;
		if (OriQuizStr[CurString.Length].ToString().ToLower() != s.ToLower()) {
			CurString += s;
			bWrong = true;
			GuessWrong();
		} else {
			CurString += OriQuizStr[CurString.Length].ToString();
			if (CurString == OriQuizStr) {
				bComplete = true;
				GuessRight();
			} else {
				// After a correct letter, a following space and then a hyphen are filled in
				// automatically; in "ice cream", typing the e of "ice" gives "ice ".
				if (CurString.Length < OriQuizStr.Length && OriQuizStr[CurString.Length] == ' ') {
					CurString += " ";
				}
				if (CurString.Length < OriQuizStr.Length && OriQuizStr[CurString.Length] == '-') {
					CurString += "-";
				}
			}
		}

		print("CurString = " + CurString);

		if (!bWrong) {
			// Overlays the typed prefix onto the masked word and redraws with the typed part
			// white; on completion every animation in the answer word plays.
			StringBuilder sb = new StringBuilder(CurQuizWord);
			for (int i = 0; i < CurString.Length; i++) {
				sb[i] = CurString[i];
			}
			CurQuizWord = sb.ToString();
			
			MakeQuizWord(CurQuizWord, CurString.Length);

			if (bComplete) {
				Animation[] anims = AnsZone.GetComponentsInChildren<Animation>();
				foreach (Animation anim in anims) {
					anim.Play();
				}
			}
		}
	}


	public void GuessWrong() {
		print("Guess Wrong");

		PlayOhNoSound();
		ShowSadGARVERIO();

		// Both wrong and right guesses start the DelayObjForGenQuiz animation.
		GameObject.Find("DelayObjForGenQuiz").GetComponent<Animation>().Play();
	}

	public void GuessRight() {
		print("Guess Right");

		PlayDongSound();
		
		bModifyQuiz = true;

		CurQuizIdxList.RemoveAt(CurQuizIdxListIdx);

		PlayCurQuizSound();
		ShowHappyGARVERIO();

		GameObject.Find("DelayObjForGenQuiz").GetComponent<Animation>().Play();

		// The star index is 10 minus the count before the decrement: the first of ten correct
		// answers sets Star0, the last Star9.
		GameObject.Find("Star" + (10 - QuizCount)).GetComponent<SpriteRenderer>().sprite = StarSprite;
		QuizCount--;
	}

	/// <summary>
	/// Builds a word from letter sprites: one ChildObj copy per character, placed left to right,
	/// each advanced by the previous letter's width plus OffX, coloured Color1 before PreColorIdx
	/// and Color2 from there on, then centred on the parent by shifting everything left by half the
	/// total width.
	/// </summary>
	public static GameObject MakeWord(GameObject Parent, GameObject ChildObj, string Word, Sprite[] LetterSpriteList, Color Color1, int PreColorIdx, Color Color2, float OffX = 0f, float OffY = 0f, bool bTwoRows = false) {
		GameObject Ret = (GameObject)Instantiate(Parent);

		float initX = ChildObj.transform.position.x;
		Vector3 startPos = ChildObj.transform.position;
		float PreWidth = 0f;
		List<GameObject> GameObjectList = new List<GameObject>();
		for (int i = 0; i < Word.Length; i++) {
			GameObject o = (GameObject)Instantiate(ChildObj);
			int Idx;
			// LetterSpriteList layout: A-Z at 0-25, a-z at 26-51, then space, hyphen, apostrophe,
			// question mark, period, comma and underscore at 52-58; e.g. 'C' is 2 and 'c' is 28.
			if (Word[i] == ' ') Idx = 52;
			else if (Word[i] == '-') Idx = 53;
			else if (Word[i] == '\'') Idx = 54;
			else if (Word[i] == '?') Idx = 55;
			else if (Word[i] == '.') Idx = 56;
			else if (Word[i] == ',') Idx = 57;
			else if (Word[i] == '_') Idx = 58;
			else if (Word[i] < 'a') Idx = Word[i] - 'A';
			else Idx = Word[i] - 'a' + 26;
			o.GetComponent<SpriteRenderer>().sprite = LetterSpriteList[Idx];
			float CurWidth = o.GetComponent<SpriteRenderer>().bounds.size.x;
			if(i < PreColorIdx) o.GetComponent<SpriteRenderer>().color = Color1;
			else o.GetComponent<SpriteRenderer>().color = Color2;
			
			if (i > 0) {
				initX += PreWidth + OffX;
			}
			startPos.x = initX;
			o.transform.localPosition = new Vector3(startPos.x, startPos.y + OffY, 0f);

			PreWidth = CurWidth;
			o.transform.SetParent(Ret.transform, false);
			GameObjectList.Add(o);
		}

		// Splits at the first space, destroys the space letter, moves the second row back to the
		// first row's start and down by the word height, then shifts the narrower row right by the
		// difference in half-widths. A first row 4 wide and a second 2 wide shifts the second by
		// 1.
		if (bTwoRows) {
			int spaceIdx = Word.IndexOf(" ");
			if (spaceIdx != -1) {
				GameObjectList.RemoveAt(spaceIdx);
				
				GameObject o = Ret.transform.GetChild(spaceIdx).gameObject;
				o.transform.SetParent(null);
				Destroy(o);

				List<GameObject> FirstRowList = new List<GameObject>();
				for (int i = 0; i < spaceIdx; i++) {
					FirstRowList.Add(GameObjectList[i]);
				}
				Bounds FirstBounds = FirstRowList[0].GetComponent<Renderer>().bounds;
				Bounds LastBounds = FirstRowList[FirstRowList.Count - 1].GetComponent<Renderer>().bounds;
				float FirstCenterX = (LastBounds.center.x + LastBounds.size.x / 2f - (FirstBounds.center.x - FirstBounds.size.x / 2f)) / 2f;

				List<GameObject> SecondRowList = new List<GameObject>();
				for (int i = spaceIdx; i < GameObjectList.Count; i++) {
					SecondRowList.Add(GameObjectList[i]);
				}
				FirstBounds = SecondRowList[0].GetComponent<Renderer>().bounds;
				LastBounds = SecondRowList[SecondRowList.Count - 1].GetComponent<Renderer>().bounds;
				float SecondCenterX = (LastBounds.center.x + LastBounds.size.x / 2f - (FirstBounds.center.x - FirstBounds.size.x / 2f)) / 2f;

				float PosDiffX = SecondRowList[0].transform.localPosition.x - FirstRowList[0].transform.localPosition.x;
				float YHeight = ST_Util.GetMaxBounds(Ret, false).size.y;
				for (int i = 0; i < SecondRowList.Count; i++) {
					Vector3 pos = SecondRowList[i].transform.localPosition;
					pos.x -= PosDiffX;
					pos.y -= YHeight;
					SecondRowList[i].transform.localPosition = pos;
				}

				if (SecondCenterX > FirstCenterX) {
					float DeltaX = SecondCenterX - FirstCenterX;
					for (int i = 0; i < FirstRowList.Count; i++) {
						Vector3 pos = FirstRowList[i].transform.position;
						pos.x += DeltaX;
						FirstRowList[i].transform.position = pos;
					}
				} else {
					float DeltaX = FirstCenterX - SecondCenterX;
					for (int i = 0; i < SecondRowList.Count; i++) {
						Vector3 pos = SecondRowList[i].transform.position;
						pos.x += DeltaX;
						SecondRowList[i].transform.position = pos;
					}
				}
			}
		}
		
		// Centring uses the bounds after any two-row rearrangement.
		float offset = ST_Util.GetMaxBounds(Ret, false).size.x / 2f;
		foreach (GameObject o in GameObjectList) {
			Vector3 pos = o.transform.localPosition;
			pos.x -= offset;
			o.transform.localPosition = pos;
		}
		return Ret;
	}

	public void ShowSadGARVERIO() {
		GARVERIO.GetComponent<J6_2_GARVERIO>().ChangeToSadSpriteList();
	}

	public void ShowHappyGARVERIO() {
		GARVERIO.GetComponent<J6_2_GARVERIO>().ChangeToHappySpriteList();
	}

	GameObject QuizPic;

	GameObject QuizTextZone;

	/// <summary>
	/// Subtracts n from the timer and plays a MinusTimeObj animation at pos.
	/// </summary>
	public void DecreaseTime(int n, Vector3 pos) {
		Timer.GetComponent<Timer>().Decrease(n);
		
		GameObject obj = (GameObject)Instantiate(MinusTimeObj);
		obj.transform.position = pos;
		obj.GetComponent<Animation>().Play();
		
	}

	public bool IsQuiz(int idx) {
		// True when idx matches any quiz named in the current level's QuizList.
		for (int i = 0; i < li.QuizList.Length; i++) {
			if (idx == GetQuizSpriteIdx(li.QuizList[i])) return true;
		}
		return false;
	}

	public int GetLevelType() {
		return li.Type;
	}
}
