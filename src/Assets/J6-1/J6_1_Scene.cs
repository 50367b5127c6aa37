/*
 * Runs a timed picture-to-word quiz. Start maps a global level number onto units, turns quiz
 * sprite names into answer strings, and fills CurQuizIdxList with repeated sprite indices, one
 * entry per round. StartGame calls GenNextQuiz, which draws a random entry, shows its picture and
 * fills each slot of a chosen zone with a rendered word: either the answer or a randomly altered
 * copy. GuessRight and GuessWrong update the mood sprites, lock the zone and play a delay
 * animation. A word leaves the pool only after CurRightCount right taps, and the level completes
 * when GenNextQuiz finds QuizCount at zero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Text;

public class J6_1_Scene : Scene {
/////////////////////////////////////////////////////////////////////////////
//// 遊戲資料
/////////////////////////////////////////////////////////////////////////////
	public AudioClip	Unit_BK_Sound;

	GameObject	QuizPic;
	GameObject	Zone;
	GameObject	Timer;		// 時間

	/// <summary>
	/// Quiz pictures; their index is shared with QuizStringList and QuizSoundList, so the three
	/// arrays must stay in the same order.
	/// </summary>
	public Sprite[]			QuizSpriteList;
	public AudioClip[]		QuizSoundList;
	/// <summary>
	/// Overwritten in Start from the sprite names, so any text set in the inspector is replaced for
	/// every index that has a sprite.
	/// </summary>
	public string[]			QuizStringList;
	public GameObject		WordObj,
							LetterObj;
	public GameObject		MinusTimeObj;
	/// <summary>
	/// Glyph layout used by MakeWord: 0-25 are 'A'-'Z', 26-51 are 'a'-'z', and 52-58 are space,
	/// hyphen, apostrophe, question mark, period, comma and underscore.
	/// </summary>
	public Sprite[]			LetterSpriteList;
	public AudioClip		BoomSound,
							OhNoSound,
							DongSound,
							CheersSound;
	/// <summary>
	/// Needs at least three entries, because Start indexes it with CurLevel % 3.
	/// </summary>
	public Sprite[]			BK_PicList;
	public Sprite[]			CharList;
	
	/// <summary>
	/// Pool of sprite indices for this level; a word appears once for each round it must be
	/// answered, and an entry is removed only when its round is completed.
	/// </summary>
	public List<int>		CurQuizIdxList;

	public GameObject[] WordZoneList;		// 單字選項群組
	public Color[] WordColorList;			// 單字選項群組之顏色列表

	/// <summary>
	/// Counts down in GuessRight; it starts at 1 to 3, matching the number of correct options
	/// placed in the zone.
	/// </summary>
	public int	CurRightCount;				// 目前要答對幾次才算這個 quiz 完成
	bool bGenNextQuiz = true;				// 是否要產生新題目

	public bool bTEST_LEVEL = false;
	public int TEST_LEVEL = 0;

	int	CurQuizIdx;							// 目前題目編號
	/// <summary>
	/// Position in CurQuizIdxList of the current word, kept so that GuessRight removes exactly that
	/// entry.
	/// </summary>
	int	CurQuizIdxListIdx;
	/// <summary>
	/// Rounds still to finish; it tracks CurQuizIdxList.Count and drives both the on-screen counter
	/// and the completion check in GenNextQuiz.
	/// </summary>
	int QuizCount;						// 共有幾題

	AudioSource[] audios;					// 聲音來源
	/// <summary>
	/// Next AudioSource to use; PlaySound advances it round-robin so overlapping sounds can play on
	/// different sources.
	/// </summary>
	int CurAudioSourceIdx = 0;

	public UnitInfo[] UnitList;

	LevelInfo	li;			// 關卡資料
	GameObject	GARVERIO;		// GARVERIO 虛擬人物
	GameObject  CurZone;	// 目前出現的 zone


// 自動訂題數接口
	[Serializable]
	public class LevelInfo {
		public int Type;			// 遊戲方式
		public string[] QuizList;
	}

	[Serializable]
	public class UnitInfo {
		public LevelInfo[] LevelList;
	}

	void Start () {
		base.Start ();
		
		// With bTEST_LEVEL the inspector value wins over the saved level, which lets one level be
		// played directly.
		if ( bTEST_LEVEL )
			CurLevel = TEST_LEVEL;
		else
			CurLevel = PlayerPrefs.GetInt ("CurLevel", 0);
		
		// Clamps a stored level that is past the end, so GetLevelInfo and the unit lookups below
		// always find a real entry.
		if ( CurLevel >= GetTotalLevels () ) CurLevel = GetTotalLevels() - 1;
		
		print ( "CurLevel = " + CurLevel);

		QuizPic = GameObject.Find ("QuizPic");

		li = GetLevelInfo (CurLevel);

		// 把 Quiz 中的檔名刪掉前面產生檔案的編號, 以便得到原來的 Quiz 文字
		for ( int i = 0; i < QuizSpriteList.Length; i++ ) {
			// Keeps the text after the first underscore, e.g. "03_apple" gives "apple"; with no
			// underscore IndexOf returns -1, so idx is 0 and the whole name is kept.
			int idx = QuizSpriteList[i].name.IndexOf ( "_" ) + 1;
			QuizStringList[i] = QuizSpriteList[i].name.Substring ( idx );
			
			// 目前sit up 跟 push up 這兩個在文字遊戲中只能用 sit-up 跟 chin-up, 
			// 所以只好先將檔名中的 up_down 換成 -
			// cafe 檔名有播音號, 也把他代換成文字
			if ( QuizStringList[i] == "sit up" )
				QuizStringList[i] = "sit-up";
			if ( QuizStringList[i] == "push up" )
				QuizStringList[i] = "push-up";
			if ( QuizStringList[i] == "chin up" )
				QuizStringList[i] = "chin-up";
		}
		// Runs after the loop, so it replaces whatever the loop produced for entry 5.
		QuizStringList[5] = "cyber café";

		// 換音樂
		if ( GetUnitNum(CurLevel) >= 2 ) {
			GameObject obj = GameObject.Find ("BK_Music");
			if ( obj && BK_Sound && obj.GetComponent<AudioSource>().clip.name != Unit_BK_Sound.name ) {
				obj.GetComponent<AudioSource>().clip = Unit_BK_Sound;
				obj.GetComponent<AudioSource>().Play ();
			}
		}


		// Both labels add 1 to the zero-based results of GetUnitNum and GetLevelNum.
		GameObject.Find ( "Unit" ).GetComponent<Text> ().text = "Unit " + (GetUnitNum(CurLevel) + 1);
		GameObject.Find ( "Level" ).GetComponent<Text> ().text = "Level " + (GetLevelNum(CurLevel) + 1).ToString();
		
		// 計時器
		int time = 120;
		// Seconds per level by quiz count: 3 words give 120, 4 give 150, 5 give 180, and any other
		// count keeps the default of 120.
		switch ( li.QuizList.Length ) {
			case 3: time = 120; break;
			case 4: time = 150; break;
			case 5: time = 180; break;
		}

		// 題目看板
		GameObject MissionBoard = GameObject.Find ( "MissionBoard" );
		ST_Util.FindDescendantObject ( MissionBoard, "Mission_Timer" ).GetComponent<Timer>().SetTime ( time );

		// 關卡背景圖
		int BK_Idx = CurLevel % 3;	// 背景圖共有三種, 由關卡編號來決定要用哪一個
		GameObject.Find ( "BK" ).GetComponent<SpriteRenderer>().sprite = BK_PicList[BK_Idx];

		int quizIdx = 0;
		// Each layout adds ten entries in total (3+3+4, 2+3+2+3 or 2+2+2+2+2), so these levels
		// have ten rounds. Any other QuizList length adds nothing, leaving QuizCount at 0, so the
		// first GenNextQuiz call completes the level at once.
		switch ( li.QuizList.Length ) {
			case 3:
				quizIdx = GetQuizSpriteIdx ( li.QuizList[0] );
				CurQuizIdxList.Add ( quizIdx );
				CurQuizIdxList.Add ( quizIdx );
				CurQuizIdxList.Add ( quizIdx );
				
				quizIdx = GetQuizSpriteIdx ( li.QuizList[1] );
				CurQuizIdxList.Add ( quizIdx );
				CurQuizIdxList.Add ( quizIdx );
				CurQuizIdxList.Add ( quizIdx );
			
				quizIdx = GetQuizSpriteIdx ( li.QuizList[2] );
				CurQuizIdxList.Add ( quizIdx );
				CurQuizIdxList.Add ( quizIdx );
				CurQuizIdxList.Add ( quizIdx );
				CurQuizIdxList.Add ( quizIdx );
				break;
			case 4:
				quizIdx = GetQuizSpriteIdx ( li.QuizList[0] );
				CurQuizIdxList.Add ( quizIdx );
				CurQuizIdxList.Add ( quizIdx );

				quizIdx = GetQuizSpriteIdx ( li.QuizList[1] );
				CurQuizIdxList.Add ( quizIdx );
				CurQuizIdxList.Add ( quizIdx );
				CurQuizIdxList.Add ( quizIdx );
				
				quizIdx = GetQuizSpriteIdx ( li.QuizList[2] );
				CurQuizIdxList.Add ( quizIdx );
				CurQuizIdxList.Add ( quizIdx );
			
				quizIdx = GetQuizSpriteIdx ( li.QuizList[3] );
				CurQuizIdxList.Add ( quizIdx );
				CurQuizIdxList.Add ( quizIdx );
				CurQuizIdxList.Add ( quizIdx );
				break;
			case 5:
				quizIdx = GetQuizSpriteIdx ( li.QuizList[0] );
				CurQuizIdxList.Add ( quizIdx );
				CurQuizIdxList.Add ( quizIdx );
				
				quizIdx = GetQuizSpriteIdx ( li.QuizList[1] );
				CurQuizIdxList.Add ( quizIdx );
				CurQuizIdxList.Add ( quizIdx );
				
				quizIdx = GetQuizSpriteIdx ( li.QuizList[2] );
				CurQuizIdxList.Add ( quizIdx );
				CurQuizIdxList.Add ( quizIdx );
			
				quizIdx = GetQuizSpriteIdx ( li.QuizList[3] );
				CurQuizIdxList.Add ( quizIdx );
				CurQuizIdxList.Add ( quizIdx );
				
				quizIdx = GetQuizSpriteIdx ( li.QuizList[4] );
				CurQuizIdxList.Add ( quizIdx );
				CurQuizIdxList.Add ( quizIdx );
				break;
		}
		
		QuizCount = CurQuizIdxList.Count;
		GameObject.Find ( "QuizCount" ).GetComponent<Text>().text = QuizCount.ToString();

		Timer = GameObject.Find ( "Timer" );
		// Both TimeCount and SetTime are set so the in-game timer starts from the same value shown
		// on the mission board.
		Timer.GetComponent<Timer>().TimeCount = time;
		Timer.GetComponent<Timer>().SetTime ( time );
		Timer.GetComponent<Timer>().enabled = ( time > 0 );
		if ( time == 0 )
			Timer.GetComponent<Text>().text = "00:00";

		// All AudioSources on this object form the pool that the Play*Sound methods rotate
		// through.
		audios = GetComponents<AudioSource>();
		
		GARVERIO = GameObject.Find ( "GARVERIO" );
	}

	void Update () {
		// Escape leaves for level select even during a game over or a completed level, because the
		// early returns come after it.
		if ( Input.GetKeyDown ( KeyCode.Escape ) )
			Application.LoadLevel ( "LevelSelect" );

		if ( bLevelComplete ) return;
		if ( bGameOver ) return;

	} // Update

	// 禁止當前遊戲區
	void	DisableWordZone () {
		// Called from the guess handlers before any zone may have been chosen, so a null zone is
		// simply ignored.
		if ( CurZone == null )
			return;

		// Turning off every collider in the zone blocks further taps until GenNextQuiz turns them
		// back on for the next round.
		Collider2D[] cols = CurZone.GetComponentsInChildren<Collider2D>();
		foreach ( Collider2D col in cols )
			col.enabled = false;
	} // DisableWordZone


/////////////////////////////////////////////////////////////////////////////
////	Scene 的接口實作
/////////////////////////////////////////////////////////////////////////////
	// 開始遊戲 - 開始計時, 產生第一個題目
	public override void StartGame () {
		// Clears the pause flag first, so input handlers see the game as running before the first
		// quiz appears.
		bPause = false;
		
		GameObject.Find ( "MissionBoard" ).SetActive ( false );
		GameObject.Find ( "GARVERIO_PopUp" ).SetActive ( false );
		
		GARVERIO.GetComponent<Renderer>().enabled = true;
		Renderer[] renders = GameObject.Find ( "Dragon" ).GetComponentsInChildren<Renderer> ();
		foreach ( Renderer render in renders )
			render.enabled = true;
		
		GenNextQuiz ();
	}
	
	// 完成關卡
	public override void SetLevelComplete () {
		base.SetLevelComplete ();
		
		GameObject obj;
		// CurLevel is zero-based, so a next level exists while CurLevel + 1 is below the total; on
		// the last level the all-cleared animation plays instead.
		if ( CurLevel + 1 < GetLevelCount() ) {
			obj = GameObject.Find ( "LevelComplete" );
		} else {
			obj = GameObject.Find ( "AllLevelCleared" );	
		}
		
		obj.GetComponent<Animation>().Play();

		PlayCheers ();
	} // SetLevelComplete
	
	// 遊戲結束
	public override void SetGameOver () {
		// Sets the timer to zero and then marks the game over, which makes Update return early
		// from then on.
		Timer.GetComponent<Timer>().SetTime ( 0 );
		
		bGameOver = true;
	} // SetGameOver
	
	// 噴紙花
	public void	PlayCheers () {
		GetComponent<DropPieces>().Play ();
		
		PlayCheersSound ();
	} // PlayCheers

	// 播放音效
	void	PlaySound () {
		// When sounds are off the callers have already set clip and volume, but the index does not
		// advance, so the same source is reused next time.
		if ( !bPlaySound ) return;

		audios[CurAudioSourceIdx].Play ();
		CurAudioSourceIdx = (CurAudioSourceIdx + 1) % audios.Length;
	} // PlaySound

	public void	PlayBoomSound ( float volume = 1.0f ) {
		// Each Play*Sound sets volume and clip on the current source before PlaySound plays it and
		// moves to the next one.
		audios[CurAudioSourceIdx].volume = volume;
		audios[CurAudioSourceIdx].clip = BoomSound;
		PlaySound ();
	} // PlayBoomSound
	
	public void	PlayOhNoSound ( float volume = 1 ) {
		audios[CurAudioSourceIdx].volume = volume;
		audios[CurAudioSourceIdx].clip = OhNoSound;
		PlaySound ();
	} // PlayOhNoSiund
	
	public void	PlayDongSound ( float volume = 1 ) {
		audios[CurAudioSourceIdx].volume = volume;
		audios[CurAudioSourceIdx].clip = DongSound;
		PlaySound ();
	} // PlayDongSound

	public void	PlayCheersSound () {
		audios[CurAudioSourceIdx].volume = 1;
		audios[CurAudioSourceIdx].clip = CheersSound;
		PlaySound ();
	} // PlayCheersSound

	// 播放測驗卡片聲音
	public void	PlayQuizSound ( int QuizIdx, float volume = 1.0f ) {
		audios[CurAudioSourceIdx].volume = volume;
		audios[CurAudioSourceIdx].clip = QuizSoundList[QuizIdx];
		PlaySound ();
	} // PlayUintQuiz

	// 播放目前卡片聲音
	public void	PlayCurQuizSound () {
		PlayQuizSound ( CurQuizIdx, 1 );
	} // PlayCurUintQuiz
	
////
////	取得所有關卡數量
////
	public override int GetLevelCount () {
		return GetTotalLevels ();
	}
	
	public int GetTotalLevels () {
		int total = 0;
		for ( int i = 0; i < UnitList.Length; i++ ) {
			// The global level count is the sum of the level counts of all units, e.g. units with
			// 4 and 5 levels give 9.
			total += UnitList[i].LevelList.Length;
		}
		
		return total;
	}
	
	// 取得某關在第幾單元
	int	GetUnitNum ( int Level ) {
		int n = 0;
		// Walks the units and subtracts each unit's size until the level fits; e.g. with sizes 4
		// and 5, Level 6 becomes 2 in unit 1, shown as Unit 2.
		for ( n = 0; n < UnitList.Length; n++ ) {
			if ( UnitList[n].LevelList.Length > Level ) break;
			
			Level -= UnitList[n].LevelList.Length;
		}
		
		return n;
	} // GetUnitNum

	// 取得某關在該單元中的編號
	int	GetLevelNum ( int Level ) {
		int n = 0;
		
		for ( n = 0; n < UnitList.Length; n++ ) {
			if ( UnitList[n].LevelList.Length > Level )
				break;
			
			Level -= UnitList[n].LevelList.Length;
		}
				
		// Returns the remainder from the same walk as GetUnitNum, e.g. 6 with sizes 4 and 5 gives
		// 2, shown as Level 3.
		return Level;
	} // GetLevelNum

	// 取得某關的資料
	public LevelInfo GetLevelInfo ( int Level ) {
		int n = 0;
		for ( n = 0; n < UnitList.Length; n++ ) {
			if ( UnitList[n].LevelList.Length > Level ) {
				return UnitList[n].LevelList[Level];
			}
			
			Level -= UnitList[n].LevelList.Length;
		}

		// Reached only if Level is past every unit; Start's clamp keeps CurLevel inside the range.
		return UnitList[n].LevelList[0];
	} // GetLevelInfo

	// 根據文字取得精靈(圖片)集中的編號
	int	GetQuizSpriteIdx ( string str ) {
		for ( int i = 0; i < QuizSpriteList.Length; i++ ) {
			// Matching is exact, so QuizList entries must equal the cleaned strings, including the
			// hyphen forms made in Start.
			if ( str == QuizStringList[i] ) return i;
		}
		return -1; // 沒找到
	} // GetQuizSpriteIdx

	public Sprite	GetQuizSprite( int idx ) {
		return QuizSpriteList[idx];
	}

	// 產生下一個 Quiz
	public void	GenNextQuiz () {
		// A zero count means every pooled word has been completed, so the level ends here instead
		// of drawing another word.
		if ( QuizCount == 0 ) {
			SetLevelComplete ();
			return;
		}
		
		// 先把之前所有的 WordObj 移掉
		if ( CurZone != null ) {
			// Each slot holds the word object parented to it in the previous round as its first
			// child; destroying it clears the slot for the new words.
			for ( int i = 0; i < CurZone.transform.childCount; i++ ) {
				if ( CurZone.transform.GetChild(i).childCount > 0 )
					Destroy ( CurZone.transform.GetChild(i).GetChild(0).gameObject );
			}
		}
		
		
		
		// 先隨機選出這次的題目
		CurQuizIdxListIdx = UnityEngine.Random.Range ( 0, CurQuizIdxList.Count );
		CurQuizIdx = CurQuizIdxList[CurQuizIdxListIdx];
		
		// 顯示 Quiz 卡片
		QuizPic.GetComponent<SpriteRenderer>().sprite = QuizSpriteList[CurQuizIdx];
		print ( "CurQuiz = " + QuizStringList[CurQuizIdx] );
		
		// 接著決定要拿哪個 Zone
		if ( QuizStringList[CurQuizIdx].Length <= 12 ) {	// 短單字隨機使用左右方
			if ( UnityEngine.Random.Range(0, 2) == 0 )  
				CurZone = GameObject.Find ( "Zone0" );
			else	
				CurZone = GameObject.Find ( "Zone1" );
		} else {
			CurZone = GameObject.Find ( "Zone2" );
		}

		Collider2D[] cols = CurZone.GetComponentsInChildren<Collider2D>();
		foreach ( Collider2D col in cols )
			col.enabled = true;
		
		// 決定這次有幾個選項是對的
		CurRightCount = UnityEngine.Random.Range ( 1, 4 );
		print ( "CurRightCount = " + CurRightCount );

		List<int>	RightIdxList = new List<int>();		// 填寫答案的位置, 這個位置不考慮減少選項的動作
		List<int>	IdxList = new List<int>();			// 備用索引編號列表
		
		// 複製 zone 中的編號
		for ( int i = 0; i < CurZone.transform.childCount; i++ )
			IdxList.Add ( i );

		// 隨機決定編號
		for ( int i = 0; i < CurRightCount; i++ ) {
			// Removing each picked slot from IdxList keeps the correct positions distinct.
			int randIdx = UnityEngine.Random.Range ( 0, IdxList.Count );

			// 填入位置索引
			RightIdxList.Add ( IdxList[randIdx] );

			// 移除這個索引, 下次才不會重複填入
			IdxList.RemoveAt ( randIdx );
		} // for

		print ( "Right word index .." );
		for ( int j = 0; j < RightIdxList.Count; j++) {
			print ( RightIdxList[j] );
		}
		
		// 逐一編輯每個選項
		for ( int i = 0; i < CurZone.transform.childCount; i++ ) {
			// (以下設計文字的流程)
			// 1. 如果是錯誤選項 ( RightIdxList 中沒有這個 index), 
			// 則隨機修改其中一個字元或是 a 與 an 交換, 而其餘選項就不管了

			bool	bRight = RightIdxList.IndexOf ( i ) != -1;
			string	WordText = QuizStringList[CurQuizIdx];

			if ( !bRight ) {
				// 決定修改次數: 
				// 1. 字數大於等於 10, 則隨機修改 1 到 2 次
				// 2. 字數大於等於 15, 則隨機修改 1 到 3 次
				// 3. 如果文字有 a 或 an, 可能改為 a 與 an 互換, 此時不做字母隨機
				int	MaxModifyTime = 1;

				// Changes by length: under 10 characters there is 1 change, 10-14 give 1 or 2, and
				// 15 or more give 1 to 3, since the int upper bound is excluded.
				if ( WordText.Length >= 10 )
					MaxModifyTime = UnityEngine.Random.Range ( 1, 3 );
				if ( WordText.Length >= 15 )
					MaxModifyTime = UnityEngine.Random.Range ( 1, 4 );
			
				StringBuilder	strBuilder = new StringBuilder ( WordText );

				
				// A 50% article swap replaces the letter changes; the " an " case is tried only if
				// the " a " swap did not happen, so at most one swap is made.
				if ( WordText.IndexOf ( " a " ) != -1 && UnityEngine.Random.Range(0, 2) == 0 ) {
					strBuilder.Replace ( " a ", " an " );
					MaxModifyTime = 0;	// 不做字母隨機
				}
				
				if ( MaxModifyTime > 0 &&
					 WordText.IndexOf ( " an " ) != -1 && UnityEngine.Random.Range(0, 2) == 0 ) {
					strBuilder.Replace ( " an ", " a " );
					MaxModifyTime = 0;	// 不做字母隨機
				}
	
				// Letter changes run only when no article swap happened, so strBuilder still has
				// the same length as WordText and their indices line up.
				while ( MaxModifyTime > 0 ) {
					// 隨機決定哪個索引要被替換, 注意, 字元不能為空白
					// 而且不能是單獨的 a
					// 2015/8/1 修正 2 個字母相同, 卻浪費掉二次機會的問題
					int randIdx = UnityEngine.Random.Range ( 1, WordText.Length );
					// Redraws while the position is a space or a lone "a" between spaces, so the
					// word boundaries and a bare article stay intact.
					while ( strBuilder[randIdx] == ' ' ||
							( randIdx < WordText.Length - 1 && 
							  strBuilder[randIdx] == 'a' &&
							  strBuilder[randIdx - 1] == ' ' &&
							  strBuilder[randIdx + 1] == ' ' ) 
					) 
						randIdx = UnityEngine.Random.Range ( 1, WordText.Length );					
					
					
					// 隨機決定替換的字母 - 英文顯示從65('A')到90('Z'), 小寫則是97('a')到122('z')
					strBuilder[randIdx] = ( char ) ( 97 + UnityEngine.Random.Range ( 0, 26 ) );
					
					// 2015/8/1 修正 2 個字母相同, 卻浪費掉二次機會的問題
					if ( strBuilder[randIdx] != WordText[randIdx] ) 
						MaxModifyTime--;
				} // while
				
				WordText = strBuilder.ToString ();
			} // if !bRight
	
			GameObject obj = ST_Util.MakeWord ( WordObj, LetterObj, WordText, LetterSpriteList, Color.white, 0.1f );
			GameObject targetObj = CurZone.transform.GetChild ( i ).gameObject;
			obj.transform.position = targetObj.transform.position;
			targetObj.GetComponent<J6_1_Obj>().text = WordText;
			// The flag comes from the text, not from bRight, so a wrong slot only counts as right
			// if its altered text ends up equal to the answer.
			targetObj.GetComponent<J6_1_Obj>().bRightQuiz = WordText == QuizStringList[CurQuizIdx];
			
			// 配合下面尺寸
			Bounds zonebounds = targetObj.GetComponent<Renderer>().bounds;
			// Width-to-height ratios of slot and word decide which side limits the scale. E.g.
			// slot 4x1 (ratio 4) and word 6x1 (ratio 6) give 4/6, about 0.67, so the width fits; a
			// word of 2x1 uses the height, 1/1.
			float scoreX = zonebounds.size.x / zonebounds.size.y;

			Bounds wordbounds = ST_Util.GetMaxBounds ( obj, false );
			float wordX = wordbounds.size.x / wordbounds.size.y;
			
			float fScale = 1;
			// 用長寬比來決定 zone 和 scoreObj 誰要依照哪個為縮放基準
			if ( wordX > scoreX ) {
			// 圖型相對於格子比較長高, 以長度為縮放標準
				fScale = zonebounds.size.x / wordbounds.size.x;
			} else { 
			// 圖型比較扁長一點, 使用高度為縮放標準, 也為圖案保留一點空間
				fScale = zonebounds.size.y / wordbounds.size.y;
			}

			obj.transform.localScale = new Vector3 ( fScale, fScale, 1 );
			// Parenting after scaling keeps the word in the slot as child 0, which is what the
			// clean-up at the start of the next GenNextQuiz destroys.
			obj.transform.SetParent ( targetObj.transform );
		} // for

	} // GenNextQuiz

	// 根據關卡修改顯示
	void	ModifyQuizStringObj () {
		// 重設原來的顯示為 100% 的文字, 並且啟動碰撞
		if ( li.Type == 0 ) {	// 類型0 為選項
			// Type 0 restores the three option groups to their own colors and enables their
			// colliders; other types whiten every circle in CircleGroup instead.
			for ( int i = 0; i < 3; i++ ) {
				WordZoneList[i].GetComponent<Collider2D>().enabled = true;
				SpriteRenderer[] spriteRenders = WordZoneList[i].transform.GetChild(0).GetComponentsInChildren<SpriteRenderer>();
				foreach ( SpriteRenderer render in spriteRenders ) {
					render.color = WordColorList[i];
				}
			}
		} else { // 其他類型為圓圈
			GameObject objs = GameObject.Find ( "CircleGroup" );
			
			Collider2D[] cols = objs.GetComponentsInChildren<Collider2D>();
			foreach ( Collider2D col in cols )
				col.enabled = true;
			
			for ( int i = 0; i < objs.transform.childCount; i++ )
				objs.transform.GetChild(i).GetComponent<SpriteRenderer>().color = Color.white;
		}
		
		// 準備修改的文字
		string QuizString = QuizStringList[CurQuizIdx];
		StringBuilder strBuilder = new StringBuilder ( QuizString );
		
		if ( li.Type == 1 ) { // 類型1為圓圈
			// 先只取字母
			string str = QuizString;
			str = str.Replace ( " ", string.Empty );
			str = str.Replace ( "-", string.Empty );
			// Counts letters only, without spaces or hyphens; e.g. "sit-up" has 5, so 5 * 2 / 3 =
			// 3 draws are made.
			int LetterCount = str.Length;

			// 產生位置索引, 為了要隨機不重複取得索引來挖空, 先把索引整理到列表中
			List <int>	idxList = new List<int>();
			// 先填入所有索引編號
			for ( int i = 0; i < QuizString.Length; i++ ) {
				idxList.Add ( i );
			}

			// 挖空幾個字母
			for ( int i = 0; i < LetterCount * 2 / 3; i++ ) {
				// Draws are taken from every position, including spaces; a space is left as it is,
				// so fewer than the drawn count may become blanks.
				int idx = idxList[UnityEngine.Random.Range ( 0, idxList.Count )];	// 隨機碼
			
				// 將隨機碼的字母修改
				if ( strBuilder[idx] != ' ' ) 
					strBuilder[idx] = '_';
				
				// Removing the drawn index keeps each position from being drawn twice.
				idxList.Remove ( idx );
			} // for i
		} // if li.Type == 1
		
		// 為類型0 及 類型2 修改文字
		if ( li.Type == 0 || li.Type == 2 ) {
			// 將所有字母都換為 '_' 字母
			for ( int i = 0; i < QuizString.Length; i++ ) {
				// Types 0 and 2 hide every character except spaces; hyphens become blanks too.
				if ( strBuilder[i] != ' ' )
					strBuilder[i] = '_';
			}
		} // if li.Type == 0, 2

		QuizString = strBuilder.ToString ();
		print ( "QuizString = " + QuizString );

	} // ModifyQuizStringObj
	
	// 猜錯了
	public void	GuessWrong () {
		print ( "Guess Wrong" );
		
		// A wrong tap keeps the current word in the pool and does not change CurRightCount, so the
		// same word can come up again.
		bGenNextQuiz = false;
		PlayOhNoSound ();
		DisableWordZone ();
		ShowSadGARVERIO ();
		
		GameObject.Find ( "DelayObjForGenNextQuiz" ).GetComponent<Animation>().Play();
	}
	
	// 猜對了
	public void	GuessRight () {
		print ( "Guess Right" );
		
		PlayQuizSound ( CurQuizIdx );
		ShowHappyDragon();
		

		print ( "CurRightCount = " + CurRightCount );
		// The word's entry leaves the pool only when all of its correct slots have been found in
		// this round.
		CurRightCount--;
		if ( CurRightCount <= 0 ) {
			ShowHappyGARVERIO();

			bGenNextQuiz = true;
			// Removes the single entry drawn for this round; the other duplicates of the word stay
			// for later rounds.
			CurQuizIdxList.RemoveAt ( CurQuizIdxListIdx );
			QuizCount--;
			GameObject.Find ( "QuizCount" ).GetComponent<Text>().text = QuizCount.ToString();
			
			DisableWordZone ();

			GameObject.Find ( "DelayObjForGenNextQuiz" ).GetComponent<Animation>().Play();
		}
	} // GuessRight
	
	public void	FlashQuizText ( GameObject WordObj ) {
		Animation[] anims = WordObj.GetComponentsInChildren<Animation>();
		foreach ( Animation anim in anims )
			anim.Play ();
	}
	

/////////////////////////////////////////////////////////////////////////////
////	J6_1 特殊接口實作
/////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// J6-1 專用 MakeWord, 空白與標點符號使用字母圖片列表中第 52 個之後的圖片
	/// </summary>
	public static	GameObject	MakeWord ( GameObject Parent, GameObject ChildObj, string Word,
											Sprite[] LetterSpriteList,
											Color Color1, int PreColorIdx, Color Color2,
											float OffX = 0, float OffY = 0,
											bool bTwoRows = false ) {

		// Builds a fresh copy of Parent and adds one copy of ChildObj per character, laid out left
		// to right from the template's x position.
		GameObject obj = ( GameObject ) GameObject.Instantiate ( Parent );
		
		float initX = ChildObj.transform.position.x;
		Vector3 v = ChildObj.transform.position;
		float lastSizeX = 0;
		
		List<GameObject>	objList = new List<GameObject>();

		for ( int i = 0; i < Word.Length; i++ ) {
			GameObject childObj = ( GameObject ) GameObject.Instantiate ( ChildObj );

			int Idx = 0;
			// Letters map to the glyph layout: 'C' gives 'C' - 'A' = 2 and 'c' gives 'c' - 'a' +
			// 26 = 28; the listed punctuation uses the fixed slots from 52 up.
			if ( Word[i] == ' ' ) Idx = 52;
			else if ( Word[i] == '-' ) Idx = 53;
			else if ( Word[i] == '\'' ) Idx = 54;
			else if ( Word[i] == '?' ) Idx = 55;
			else if ( Word[i] == '.' ) Idx = 56;
			else if ( Word[i] == ',' ) Idx = 57;
			else if ( Word[i] == '_' ) Idx = 58;
			else if ( Word[i] < 'a' ) Idx = Word[i] - 'A';
			else Idx = Word[i] - 'a' + 26;
			childObj.GetComponent<SpriteRenderer>().sprite = LetterSpriteList[Idx];
			

			float curWidth = childObj.GetComponent<SpriteRenderer>().bounds.size.x;
			
			// Characters before PreColorIdx get Color1 and the rest Color2, e.g. PreColorIdx 2 on
			// "cat" colors "ca" with Color1 and "t" with Color2.
			if ( i < PreColorIdx ) 
				childObj.GetComponent<SpriteRenderer>().color = Color1;
			else
				childObj.GetComponent<SpriteRenderer>().color = Color2;

			if ( i > 0 ) {
				// Each glyph starts at the previous glyph's x plus its width plus OffX, so the
				// spacing follows each glyph's own width.
				initX += lastSizeX + OffX;
			}

			v.x = initX;
			childObj.transform.localPosition = new Vector3 ( v.x, v.y + OffY, 0 );
			lastSizeX = curWidth;

			childObj.transform.SetParent ( obj.transform, false );
			objList.Add ( childObj );
		} // i
		
		if ( bTwoRows ) { // 如果兩列, 則
			// Only the first space splits the rows; its glyph is removed from both objList and the
			// parent, so the second row starts at index idx.
			int idx = Word.IndexOf ( " " );
			if ( idx != -1 ) { // 上下兩行類型的文字
				objList.RemoveAt ( idx );
				
				GameObject delObj = obj.transform.GetChild(idx).gameObject;
				delObj.transform.SetParent ( null );
				Destroy ( delObj );

				List<GameObject> firstRowObjs = new List<GameObject>();
				for ( int i = 0; i < idx; i++ ) {
					firstRowObjs.Add ( objList[i] );
				}

				Bounds firstRowBounds = firstRowObjs[0].GetComponent<Renderer>().bounds;
				Bounds firstRowBounds2 = firstRowObjs[firstRowObjs.Count-1].GetComponent<Renderer>().bounds;
				// Half the span from the row's left edge to its right edge, e.g. edges at 1 and 5
				// give 2.
				float firstRowCenterX = (firstRowBounds2.center.x + firstRowBounds2.size.x/2 - ( firstRowBounds.center.x - firstRowBounds.size.x/2))/2;

				List<GameObject> secondRowObjs = new List<GameObject>();
				for ( int i = idx; i < objList.Count; i++ ) {
					secondRowObjs.Add ( objList[i] );
				}
				firstRowBounds = secondRowObjs[0].GetComponent<Renderer>().bounds;
				firstRowBounds2 = secondRowObjs[secondRowObjs.Count-1].GetComponent<Renderer>().bounds;
				float secondRowCenterX = (firstRowBounds2.center.x + firstRowBounds2.size.x/2 - ( firstRowBounds.center.x - firstRowBounds.size.x/2))/2;
				
				// 準備移動第2列的相對距離
				float offsetX = secondRowObjs[0].transform.localPosition.x - firstRowObjs[0].transform.localPosition.x;
				float offsetY = ST_Util.GetMaxBounds ( obj, false ).size.y;

				// 修改第2列的相對位置
				foreach ( GameObject secondObj in secondRowObjs ) {
					Vector3 v1 = secondObj.transform.localPosition;
					v1.x -= offsetX;
					v1.y -= offsetY;
					secondObj.transform.localPosition = v1;
				}

				// With both rows starting at the same x, moving the narrower row right by the
				// difference of half-widths centers the two rows on each other.
				if ( secondRowCenterX > firstRowCenterX ) {
					// 將其他對齊
					float deltaX = secondRowCenterX - firstRowCenterX;
					foreach ( GameObject obj1 in firstRowObjs ) {
						Vector3 v1 = obj1.transform.position;
						v1.x += deltaX;
						obj1.transform.position = v1;
					}
				} else {
					// 將其他對齊
					float deltaX = firstRowCenterX - secondRowCenterX;
					foreach ( GameObject obj1 in secondRowObjs ) {
						Vector3 v1 = obj1.transform.position;
						v1.x += deltaX;
						obj1.transform.position = v1;
					}
				}
			}
		}

		// 置中色塊內容
		float centerX = ST_Util.GetMaxBounds ( obj, false ).size.x / 2;
		foreach ( GameObject obj1 in objList ) {
			Vector3 v1 = obj1.transform.localPosition;
			v1.x -= centerX;
			obj1.transform.localPosition = v1;
		}
	
		return obj;
	} // MakeWord
	
	// 猜錯了顯示 GARVERIO 難過的指令
	public	void	ShowSadGARVERIO () {
		// A wrong guess switches both the character and the dragon head to their sad sprites.
		GARVERIO.GetComponent<J6_1_GARVERIO>().ChangeToSadSpriteList ();
		GameObject.Find ( "DragonHead").GetComponent<DragonHead>().ChangeToSadSpriteList ();
	}
	
	// 猜對 GARVERIO 回復高興指令
	public	void	ShowHappyGARVERIO () {
		// Only the character changes here; the dragon head is set happy on every right tap through
		// ShowHappyDragon.
		GARVERIO.GetComponent<J6_1_GARVERIO>().ChangeToHappySpriteList ();
	}
	
	// 猜對龍頭回復開心指令
	void	ShowHappyDragon () {
		GameObject.Find ( "DragonHead" ).GetComponent<DragonHead>().ChangeToHappySpriteList ();
	}
	
	public void	DecreaseTime ( int n, Vector3 pos) {
		// Takes n from the timer and spawns MinusTimeObj at the given x and y while keeping the
		// prefab's own z, so its draw depth is unchanged.
		Timer.GetComponent<Timer>().Decrease ( n );
		

		GameObject obj = Instantiate ( MinusTimeObj );
		obj.transform.position = new Vector3 ( pos.x, pos.y, obj.transform.position.z );
		obj.GetComponent<Animation>().Play ();
	}
}
