// The scenes Unity would load from its scene files, built in code with just what the scripts look up
// (shared/SCENES.md). Art is blank placeholder sprites with names and sizes; sounds are named clips.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder creates its objects with new GameObject, whose constructor adds them to
/// Player.objects.
/// </summary>
public static class Scenes
{
	// J6-1's words: index 5 becomes "cyber café" in J6_1_Scene.Start; "sit up" becomes "sit-up".
	static readonly string[] J6_1_Words = { "apple", "banana", "sit up", "orange", "grape", "cyber cafe", "swimming pool", "take a bus", "eat an egg" };
	static readonly string[] J6_2_Words = { "trolley", "cart", "bread", "milk", "ice cream", "t-shirt", "egg", "juice" };
	/// <summary>
	/// Levels per unit, which LevelSelect uses as UnitLevelCount. They must match UnitList in J6_1:
	/// the first unit has two levels, and the other two have one each.
	/// </summary>
	public static readonly int[] J6_1_UnitLevels = { 2, 1, 1 };
	/// <summary>
	/// Seven J6_2 units, with two levels in the first and one in each of the rest, as in J6_2's
	/// UnitList.
	/// </summary>
	public static readonly int[] J6_2_UnitLevels = { 2, 1, 1, 1, 1, 1, 1 };

	/// <summary>
	/// Each registered action builds the scene and then reports its name; with loaded null, only
	/// the build runs. The foreach variables are new on each pass, so each lambda keeps its own
	/// name and builder.
	/// </summary>
	public static void Register(Action<string> loaded = null)
	{
		foreach ((string name, Action build) in new (string, Action)[] {
			("Intro", Intro), ("GameSelect", GameSelect), ("LevelSelect", LevelSelect), ("J6_1", J6_1), ("J6_2", J6_2), ("CoinMachine", CoinMachine) })
			Player.Register(name, () => { build(); loaded?.Invoke(name); });
	}

	/// <summary>
	/// Parenting with worldPositionStays false before setting localPosition makes x and y relative
	/// to the parent. For example, Zone0_Option1 at (0, -3) under Zone0 at (-8, 2) sits at (-8,
	/// -1).
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f)
	{
		GameObject o = new GameObject(name);
		if (parent) o.transform.SetParent(parent.transform, false);
		o.transform.localPosition = new Vector3(x, y);
		return o;
	}

	/// <summary>
	/// Names count from 0: Arts("Egg", 3) gives Egg0, Egg1 and Egg2, all of the same size.
	/// </summary>
	static Sprite[] Arts(string name, int count, float width = 1f, float height = 1f) =>
		Enumerable.Range(0, count).Select(i => new Sprite(name + i, width, height)).ToArray();

	/// <summary>
	/// Each call makes a new sprite named by the string; on sets the renderer's enabled flag, so
	/// hidden art can be switched on later.
	/// </summary>
	static SpriteRenderer Render(GameObject o, string sprite, bool on = true, float width = 1f, float height = 1f)
	{
		SpriteRenderer r = o.AddComponent<SpriteRenderer>();
		r.sprite = new Sprite(sprite, width, height);
		r.enabled = on;
		return r;
	}

	static Collider2D Collide(GameObject o, bool on = true)
	{
		Collider2D c = o.AddComponent<Collider2D>();
		c.enabled = on;
		return c;
	}

	/// <summary>
	/// playAutomatically and the clips are set after AddComponent, which runs no Awake; with auto,
	/// the component's Awake plays the first clip listed.
	/// </summary>
	static Animation Anim(GameObject o, bool auto, params AnimationClip[] clips)
	{
		Animation a = o.AddComponent<Animation>();
		a.playAutomatically = auto;
		a.clips.AddRange(clips);
		return a;
	}

	/// <summary>
	/// Events are (time, method) pairs; the clip sorts them by time, so they may be given in any
	/// order.
	/// </summary>
	static AnimationClip Clip(string name, float length, params (float, string)[] events) => new AnimationClip(name, length, events);

	static AudioSource Audio(GameObject o, string clip = null)
	{
		AudioSource a = o.AddComponent<AudioSource>();
		a.clip = clip == null ? null : new AudioClip(clip);
		// playOnAwake is turned off so that the source stays silent until a script plays it, since
		// AudioSource otherwise plays its clip on Awake.
		a.playOnAwake = false;
		return a;
	}

	static Text Label(GameObject o, string text = "")
	{
		Text t = o.AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// Every scene gets a camera, an object named Scene holding the scene script T, and a BK_Music
	/// prefab that loops BK_Main. The music argument names the clip stored in the script's
	/// BK_Sound.
	/// </summary>
	static T Stage<T>(string music) where T : Scene, new()
	{
		Obj("Main Camera").AddComponent<Camera>().gameObject.AddComponent<ShowCameraBound>();
		T scene = Obj("Scene").AddComponent<T>();
		GameObject bk = Player.Prefab("BK_Music");
		AudioSource source = bk.AddComponent<AudioSource>();
		source.clip = new AudioClip("BK_Main");
		source.loop = true;
		bk.AddComponent<BK_Music>();
		scene.BK_Music = bk;
		scene.BK_Sound = new AudioClip(music);
		return scene;
	}

	// The menu: Btn_Menu opens Btn_Music, Btn_Sound and Btn_Quit; without it the three buttons show at once.
	static void Menu(string backScene, bool hidden = true)
	{
		// The three sub-buttons are made first so that the Btn_Menu script can hold them in
		// SubBtnList.
		GameObject[] buttons = { Obj("Btn_Music"), Obj("Btn_Sound"), Obj("Btn_Quit") };
		foreach (GameObject button in buttons)
		{
			// When hidden, the buttons' images start off and each button gets a disabled Button.
			// When shown, the images are on and no Button is added.
			button.AddComponent<Image>().enabled = !hidden;
			if (hidden) button.AddComponent<Button>().enabled = false;
		}
		Btn_Music music = buttons[0].AddComponent<Btn_Music>();
		(music.SpritePlay, music.SpriteStop) = (new Sprite("Music_On"), new Sprite("Music_Off"));
		Btn_Sound sound = buttons[1].AddComponent<Btn_Sound>();
		(sound.SpritePlay, sound.SpriteStop) = (new Sprite("Sound_On"), new Sprite("Sound_Off"));
		buttons[2].AddComponent<Btn_Quit>().BackSceneName = backScene;
		// A shown menu, as on GameSelect, gets no BlackPlane and no Btn_Menu.
		if (!hidden) return;
		Obj("BlackPlane").AddComponent<Image>().enabled = false;
		GameObject menu = Obj("Btn_Menu", null, 14f, 10f);
		menu.AddComponent<Image>();
		menu.AddComponent<AdjScreenOffset>();
		menu.AddComponent<Btn_Menu>().SubBtnList = buttons;
	}

	static void ServerError()
	{
		// The error art and its OK button start with renderer and collider off, so they are
		// neither seen nor clicked until enabled.
		Render(Obj("Server Error"), "ServerError", false, 10f, 4f);
		GameObject ok = Obj("Btn_OK", null, 0f, -2f);
		Render(ok, "OK_Up", false);
		Collide(ok, false);
		ConnectBtnOK button = ok.AddComponent<ConnectBtnOK>();
		(button.BtnUp, button.BtnDown) = (new Sprite("OK_Up"), new Sprite("OK_Down"));
	}

	static void Intro()
	{
		// The intro needs no scene logic, so the base Scene script is used.
		Stage<Scene>("BK_Main");
		GameObject garverio = Obj("GARVERIO_Intro");
		Render(garverio, "GARVERIO_Intro", true, 4f, 6f);
		garverio.AddComponent<GARVERIO_Intro>().NextScene = "GameSelect";
		// The voice clip is given 3 seconds, shorter than the 5-second intro animation.
		Audio(garverio, "Voice_Intro").clip.length = 3f;
		// Plays on its own, sending PlayAudio at 0.5 s and then LoadNextScene at 5 s, the end of
		// the clip.
		Anim(garverio, true, Clip("Intro", 5f, (0.5f, "PlayAudio"), (5f, "LoadNextScene")));
		GameObject next = Obj("Btn_Next", null, 12f, -8f);
		Render(next, "Next_Up");
		Collide(next);
		// Btn_Next names the same next scene as the animation.
		next.AddComponent<Btn_Next>().NextSceneName = "GameSelect";
		GameObject title = Obj("Title", null, 0f, 8f);
		Render(title, "Title0", true, 12f, 3f);
		ChangeSpriteOneTime once = title.AddComponent<ChangeSpriteOneTime>();
		(once.SpriteList, once.bPlay) = (Arts("Title", 4, 12f, 3f), true);
		GameObject sparkle = Obj("Sparkle", null, 6f, 8f);
		Render(sparkle, "Sparkle0");
		sparkle.AddComponent<ChangeSprite>().SpriteList = Arts("Sparkle", 3);
	}

	static void GameSelect()
	{
		GameSelectScene scene = Stage<GameSelectScene>("BK_Main");
		// The Select index places J6_1 at x -5 and J6_2 at x 5 and gives them GameIdx 0 and 1.
		// LevelSelect's GameList uses the same order.
		scene.GameIcon = new[] { "J6_1", "J6_2" }.Select((id, i) =>
		{
			GameObject game = Obj("Game" + i, null, i * 10f - 5f, 0f);
			Anim(game, false, Clip("IconBounce", 1f));
			GameObject icon = Obj("Icon_" + id, game);
			Render(icon, "Icon_" + id, true, 6f, 6f);
			// Only the icon child has a collider; the Icon_bk behind it starts hidden.
			Collide(icon);
			GameIcon gameIcon = icon.AddComponent<GameIcon>();
			(gameIcon.GameIdx, gameIcon.GameID, gameIcon.Version) = (i, id, "1.0");
			Render(Obj("Icon_bk", game), "Icon_bk", false, 7f, 7f);
			return game;
		}).ToArray();
		GameObject play = Obj("Btn_Play", null, 0f, -8f);
		Render(play, "Play_Up");
		Collide(play);
		// The array holds one next scene per game index, and both games go to LevelSelect.
		play.AddComponent<Btn_PlaySelectGame>().NextSceneName = new[] { "LevelSelect", "LevelSelect" };
		Menu("", false);
	}

	static void LevelSelect()
	{
		LevelSelectScene scene = Stage<LevelSelectScene>("BK_Main");
		// GameList must keep the GameIdx order set on the icons, since LevelSelectScene indexes it
		// by the saved GameIdx.
		scene.GameList = new[] { ("J6_1", J6_1_UnitLevels), ("J6_2", J6_2_UnitLevels) }
			.Select(g => new LevelSelectScene.GameInfo { SceneName = g.Item1, UnitLevelCount = g.Item2 }).ToArray();
		// The LevelButton prefab is the template that LevelSelectScene.GenLevelButtons clones for
		// each level.
		scene.LevelButton = Player.Prefab("LevelButton");
		Render(scene.LevelButton, "LevelButton", true, 2f, 2f);
		Collide(scene.LevelButton);
		scene.LevelButton.AddComponent<LevelButton>();
		scene.BtnPrePage = Obj("Btn_PrePage", null, -14f, 0f);
		scene.BtnPrePage.AddComponent<Image>();
		scene.BtnPrePage.AddComponent<Btn_PrePage>();
		scene.BtnNextPage = Obj("Btn_NextPage", null, 14f, 0f);
		scene.BtnNextPage.AddComponent<Image>();
		scene.BtnNextPage.AddComponent<Btn_NextPage>();
		// Btn_Quit here goes back to GameSelect.
		Menu("GameSelect");
	}

	// What the two word games share: the scene's data, the prefabs and the objects both look up.
	static void Game(dynamic scene, string levelName, string[] words)
	{
		scene.bPause = true;
		scene.bConnectServer = true;
		scene.LevelName = levelName;
		GameObject sceneObj = scene.gameObject;
		// Adds three AudioSources to the scene object, none with a clip.
		for (int i = 0; i < 3; i++) Audio(sceneObj);
		// Sprite names carry the two-digit word index, as in "00_apple" and "05_cyber cafe".
		scene.QuizSpriteList = words.Select((w, i) => new Sprite(i.ToString("00") + "_" + w, 6f, 6f)).ToArray();
		scene.QuizSoundList = words.Select(w => new AudioClip("Say_" + w)).ToArray();
		scene.QuizStringList = new string[words.Length];
		// Makes sixty letter sprites in this order, each 1.5 high; only the space is half width.
		scene.LetterSpriteList = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz -'?.,_\u00e9"
			.Select(c => new Sprite("Letter_" + c, c == ' ' ? 0.5f : 1f, 1.5f)).ToArray();
		// Makes three backgrounds, BK0 to BK2, the same size as the BK object below.
		scene.BK_PicList = Arts("BK", 3, 32f, 24f);
		(scene.OhNoSound, scene.DongSound, scene.CheersSound) = (new AudioClip("OhNo"), new AudioClip("Dong"), new AudioClip("Cheers"));
		scene.Unit_BK_Sound = new AudioClip("BK_" + levelName + "_Unit");

		GameObject word = Player.Prefab("WordObj");
		word.AddComponent<Word>();
		Anim(word, false, Clip("WordFlash", 0.5f, (0.5f, "Killself")));
		scene.WordObj = word;
		GameObject letter = Player.Prefab("LetterObj");
		letter.AddComponent<SpriteRenderer>();
		Anim(letter, false, Clip("LetterFlash", 0.5f), Clip("QuizLetter_FadeIn", 0.5f), Clip("QuizLetter_FadeOut", 0.5f));
		scene.LetterObj = letter;
		GameObject minus = Player.Prefab("MinusTimeObj");
		minus.AddComponent<SpriteRenderer>().sprite = new Sprite("Minus5", 2f, 1f);
		minus.AddComponent<PointObj>();
		Anim(minus, false, Clip("MinusTime", 1f, (1f, "KillSelf")));
		scene.MinusTimeObj = minus;
		// Makes two drop pieces. Each prefab holds a Paper child 12 above it, whose Drop clip
		// plays on its own and sends KillSelf after 2 s.
		sceneObj.AddComponent<DropPieces>().PieceList = Enumerable.Range(0, 2).Select(i =>
		{
			GameObject piece = Player.Prefab("Piece" + i);
			GameObject child = Obj("Paper", piece, 0f, 12f);
			child.AddComponent<SpriteRenderer>().sprite = new Sprite("Paper" + i, 0.5f, 0.5f);
			child.AddComponent<Piece>();
			Anim(child, true, Clip("Drop", 2f, (2f, "KillSelf")));
			return piece;
		}).ToArray();

		Label(Obj("Unit", null, -12f, 11f));
		Label(Obj("Level", null, -8f, 11f));
		Render(Obj("BK"), "BK0", true, 32f, 24f);
		GameObject timer = Obj("Timer", null, 12f, 11f);
		Label(timer);
		timer.AddComponent<Timer>();
		// Neither ending plays on its own; when played, each runs a 3-second clip that sends
		// LoadCoinMachine at its end.
		foreach (string name in new[] { "LevelComplete", "AllLevelCleared" })
		{
			GameObject complete = Obj(name);
			complete.AddComponent<LevelComplete>();
			Anim(complete, false, Clip(name, 3f, (3f, "LoadCoinMachine")));
		}
		GameObject over = Obj("GameOver");
		over.AddComponent<GameOver>();
		// GameOver sends ShowButton when its 2-second clip ends; the restart button starts hidden
		// and unclickable.
		Anim(over, false, Clip("GameOver", 2f, (2f, "ShowButton")));
		GameObject restart = Obj("Btn_Restart", null, 0f, -4f);
		Render(restart, "Restart_Up", false);
		Collide(restart, false);
		restart.AddComponent<Btn_Restart>();
		// Both games end with the server error art and a menu whose quit button goes back to
		// LevelSelect.
		ServerError();
		Menu("LevelSelect");
	}

	// The mission board: its animation ends with StartGame; Btn_Start starts at once.
	static GameObject MissionBoard(params (float, string)[] events)
	{
		GameObject board = Obj("MissionBoard");
		Render(board, "MissionBoard", true, 16f, 12f);
		// The caller's events go straight into the board's auto-playing 3-second clip.
		Anim(board, true, Clip("MissionBoard", 3f, events));
		// The timer and start button are children of the board, so they move with it.
		GameObject timer = Obj("Mission_Timer", board, 0f, -2f);
		Label(timer);
		timer.AddComponent<Timer>();
		GameObject start = Obj("Btn_Start", board, 0f, -4f);
		Render(start, "Start_Up");
		Collide(start);
		start.AddComponent<Btn_Start>();
		return board;
	}

	static void J6_1()
	{
		J6_1_Scene scene = Stage<J6_1_Scene>("BK_J6_1");
		// Game fills the shared fields first; BoomSound and UnitList belong to J6_1 alone.
		Game(scene, "J6_1", J6_1_Words);
		scene.BoomSound = new AudioClip("Boom");
		// Three units with 2, 1 and 1 levels, matching J6_1_UnitLevels; the first unit's two
		// levels hold 3 and 4 quizzes.
		scene.UnitList = new[] {
			new[] { new[] { "apple", "banana", "sit-up" }, new[] { "orange", "grape", "cyber caf\u00e9", "apple" } },
			new[] { new[] { "swimming pool", "take a bus", "eat an egg", "apple", "banana" } },
			new[] { new[] { "grape", "take a bus", "swimming pool" } },
		}.Select(u => new J6_1_Scene.UnitInfo { LevelList = u.Select(q => new J6_1_Scene.LevelInfo { QuizList = q }).ToArray() }).ToArray();

		Render(Obj("QuizPic", null, -8f, 2f), "QuizPic", true, 6f, 6f);
		Label(Obj("QuizCount", null, -12f, 9f));
		// J6_1's board sends only StartGame, at 3 s.
		MissionBoard((3f, "StartGame")).AddComponent<J6_1_MissionBoard>();
		GameObject egg = Obj("Egg", null, 8f, -6f);
		Render(egg, "Egg0");
		egg.AddComponent<ChangeSprite>().SpriteList = Arts("Egg", 3);
		GameObject popUp = Obj("GARVERIO_PopUp", null, 8f, -6f);
		Render(popUp, "PopUp0", false, 4f, 6f);
		popUp.AddComponent<GARVERIO_PopUp>().SpriteList = Arts("PopUp", 6, 4f, 6f);
		GameObject garverio = Obj("GARVERIO", null, 12f, -6f);
		Render(garverio, "GARVERIO", false, 4f, 6f);
		J6_1_GARVERIO g = garverio.AddComponent<J6_1_GARVERIO>();
		(g.NormalSpriteList, g.SadSpriteList, g.HappySpriteList) = (Arts("GARVERIO_Normal", 2), Arts("GARVERIO_Sad", 2), Arts("GARVERIO_Happy", 2));
		GameObject dragon = Obj("Dragon", null, -12f, -6f);
		Render(dragon, "Dragon", false, 6f, 4f);
		Render(Obj("DragonTail", dragon, 3f, 0f), "DragonTail", false);
		GameObject head = Obj("DragonHead", dragon, -3f, 1f);
		Render(head, "DragonHead", false, 2f, 2f);
		Anim(head, false, Clip("DragonNod", 0.5f));
		DragonHead d = head.AddComponent<DragonHead>();
		(d.NormalSpriteList, d.SadSpriteList, d.HappySpriteList) = (Arts("Dragon_Normal", 2), Arts("Dragon_Sad", 2), Arts("Dragon_Happy", 2));
		for (int z = 0; z < 3; z++)
		{
			// Places zone 0 at (-8, 2), zone 1 at (8, 2) and zone 2 at (0, -4); zone 2's slots are
			// 14 wide instead of 8.
			GameObject zone = Obj("Zone" + z, null, z == 2 ? 0f : z * 16f - 8f, z == 2 ? -4f : 2f);
			for (int i = 0; i < 3; i++)
			{
				// Options stack 3 apart downward within the zone, and their colliders start off.
				GameObject option = Obj("Zone" + z + "_Option" + i, zone, 0f, -i * 3f);
				Render(option, "Slot", true, z == 2 ? 14f : 8f, 2f);
				Collide(option, false);
				option.AddComponent<J6_1_Obj>();
			}
		}
		Delay<DelayObjForGenNextQuiz>("DelayObjForGenNextQuiz", "GenNextQuiz");
	}

	// An object whose animation calls its script's method at its end.
	static void Delay<T>(string name, string method) where T : MonoBehaviour, new()
	{
		// The clip does not play on its own: the method is sent 1.5 s after a script plays it.
		GameObject delay = Obj(name);
		delay.AddComponent<T>();
		Anim(delay, false, Clip(name, 1.5f, (1.5f, method)));
	}

	static void J6_2()
	{
		J6_2_Scene scene = Stage<J6_2_Scene>("BK_J6_2");
		Game(scene, "J6_2", J6_2_Words);
		(scene.GoodJobSound, scene.TryAgainSound) = (new AudioClip("GoodJob"), new AudioClip("TryAgain"));
		scene.StarSprite = new Sprite("Star_Full");
		// Seven units, one for each J6_2_UnitLevels entry. Each level gives its Type (0 to 2) and
		// quizzes, and every level has FakeBegin 0 and FakeEnd 7.
		scene.UnitList = new[] {
			new[] { (0, new[] { "trolley", "bread", "milk" }), (1, new[] { "cart", "ice cream", "t-shirt", "egg" }) },
			new[] { (2, new[] { "bread", "milk", "juice", "egg", "trolley" }) },
			new[] { (0, new[] { "egg", "juice", "cart" }) },
			new[] { (1, new[] { "milk", "bread", "trolley" }) },
			new[] { (2, new[] { "ice cream", "t-shirt", "cart" }) },
			new[] { (0, new[] { "juice", "egg", "bread", "milk" }) },
			new[] { (1, new[] { "trolley", "cart", "t-shirt" }) },
		}.Select(u => new J6_2_Scene.UnitInfo { LevelList = u.Select(l => new J6_2_Scene.LevelInfo { Type = l.Item1, QuizList = l.Item2, FakeBegin = 0, FakeEnd = 7 }).ToArray() }).ToArray();

		GameObject pic = Obj("QuizPic", null, 0f, 6f);
		Render(pic, "QuizPic", false, 6f, 6f);
		Anim(pic, false, Clip("QuizPic_FadeIn", 0.5f));
		Render(Obj("QuizTextZone", null, 0f, 6f), "QuizTextZone", true, 10f, 2f);
		// J6_2's board sends MoveHangBall at 1 s, before StartGame at 3 s.
		MissionBoard((1f, "MoveHangBall"), (3f, "StartGame")).AddComponent<J6_2_MissionBoard>();
		for (int i = 0; i < 3; i++)
		{
			// All three GARVERIO objects share one spot, (12, -8).
			GameObject garverio = Obj("GARVERIO" + i, null, 12f, -8f);
			Render(garverio, "GARVERIO" + i, true, 4f, 6f);
			Anim(garverio, false, Clip("Wave", 1f));
			J6_2_GARVERIO g = garverio.AddComponent<J6_2_GARVERIO>();
			(g.NormalSpriteList, g.SadSpriteList, g.HappySpriteList, g.FingerSpriteList) = (Arts("G_Normal", 2), Arts("G_Sad", 2), Arts("G_Happy", 2), Arts("G_Finger", 2));
		}
		Obj("Hang Ball", null, -14f, 10f).AddComponent<Animator>();
		Obj("Hang Ball2", null, 14f, 10f).AddComponent<Animator>();
		for (int i = 0; i < 3; i++)
		{
			// Cards sit at x -8, 0 and 8 and start hidden; CardShow sends Hideself after 4 s.
			GameObject card = Obj("Card" + i, null, i * 8f - 8f, -2f);
			Render(card, "Card", false, 6f, 8f);
			Collide(card, false);
			card.AddComponent<Card>();
			Anim(card, false, Clip("CardShow", 4f, (4f, "Hideself")));
			Render(Obj("Pic", card), "Pic", false, 5f, 5f);
			Render(Obj("TextZone", card, 0f, -3f), "TextZone", true, 4.5f, 1f);
		}
		GameObject cardObj = Player.Prefab("CardObj");
		cardObj.AddComponent<SpriteRenderer>().sprite = new Sprite("CardBack", 6f, 8f);
		cardObj.AddComponent<CardObj>();
		// One move clip per card position, CardMove0 to CardMove2, each ending in Killself.
		Anim(cardObj, false, Enumerable.Range(0, 3).Select(i => Clip("CardMove" + i, 1f, (1f, "Killself"))).ToArray());
		CardSpawner spawner = Obj("CardSpawner").AddComponent<CardSpawner>();
		(spawner.CardObj, spawner.SpawnTime) = (cardObj, 1.5f);
		Obj("CardObjGroup");
		Delay<DelayForSpawner>("DelayForSpawner", "EnableSpawner");
		Delay<DelayForGenQuiz>("DelayObjForGenQuiz", "GenNextQuiz");
		Delay<DelayObjForLevelComplete>("DelayObjForLevelComplete", "LevelComplete");
		// Ten empty stars, from x -7 to 6.5 in steps of 1.5.
		for (int i = 0; i < 10; i++) Render(Obj("Star" + i, null, i * 1.5f - 7f, 10f), "Star_Empty");
		GameObject ansZone = Obj("AnsZone", null, 0f, -9f);
		Render(ansZone, "AnsZone", true, 10f, 2f);
		Collide(ansZone, false);
		for (char c = 'a'; c <= 'z'; c++)
		{
			// Lays the keys out in two rows of 13, a to m at y -11 and n to z at y -13. x is
			// (index mod 13) × 2 − 12, so a and n sit at -12 and m and z at 12.
			GameObject key = Obj("Key_" + c, null, (c - 'a') % 13 * 2f - 12f, c < 'n' ? -11f : -13f);
			Render(key, "Key_" + c);
			Collide(key);
			key.AddComponent<J6_2_Obj>().text = c.ToString();
		}
	}

	static void CoinMachine()
	{
		Stage<CoinMachine_Scene>("BK_Main");
		GameObject house = Obj("House", null, 0f, 6f);
		Render(house, "House", true, 10f, 8f);
		house.AddComponent<CoinMachine_House>().SlotSound = new AudioClip("Slot");
		Audio(house);
		// House does not play on its own; when played, it sends PlaySlotSound at 0.2 s and GenCoin
		// at 1 s.
		Anim(house, false, Clip("House", 1f, (0.2f, "PlaySlotSound"), (1f, "GenCoin")));
		GameObject generator = Obj("CoinGenerator", null, 0f, 4f);
		CoinGenerator gen = generator.AddComponent<CoinGenerator>();
		for (int i = 0; i < 3; i++) Audio(generator);
		gen.CoinSound = new AudioClip("Coin");
		gen.SpawnTime = 0.5f;
		gen.CoinObj = Player.Prefab("CoinObj");
		gen.CoinObj.AddComponent<SpriteRenderer>().sprite = new Sprite("Coin");
		gen.CoinObj.AddComponent<Rigidbody2D>().isKinematic = true;
		Collide(gen.CoinObj);
		gen.CoinObj.AddComponent<CoinObj>();
		GameObject add = Obj("CoinAdd", null, -8f, -6f);
		add.AddComponent<CoinAdd>();
		Anim(add, false, Clip("CoinAdd", 1f, (0.5f, "PlaySound")));
		Audio(add, "CoinAdd");
		Label(Obj("Count", add));
		// The total label sits under CoinTotal and starts at "0", while Count under CoinAdd starts
		// empty.
		Label(Obj("Total", Obj("CoinTotal", null, 8f, -6f)), "0");
		CoinGroupGen groups = Obj("CoinGroup Gen").AddComponent<CoinGroupGen>();
		(groups.left, groups.right, groups.top, groups.bottom) = (-10f, 10f, 5f, -5f);
		groups.CoinGroupObj = Enumerable.Range(0, 2).Select(i =>
		{
			GameObject group = Player.Prefab("CoinGroup" + i);
			group.AddComponent<SpriteRenderer>().sprite = new Sprite("CoinGroup" + i, 2f, 2f);
			return group;
		}).ToArray();
		Render(Obj("ConnectingMsg"), "Connecting", true, 10f, 2f);
		ServerError();
		GameObject next = Obj("Btn_NextLevel", null, 0f, -9f);
		Render(next, "NextLevel_Up");
		// The next-level button starts unclickable, and its show clip waits to be played.
		Collide(next, false);
		next.AddComponent<Btn_NextLevel>();
		Anim(next, false, Clip("NextLevel_Show", 0.5f));
		GameObject bottom = Obj("Bottom", null, 0f, 0.5f);
		// Bottom is a 20 by 1 trigger half a unit above centre; its size is set through
		// GetComponent after Collide.
		Collide(bottom).isTrigger = true;
		bottom.GetComponent<Collider2D>().size = new Vector3(20f, 1f);
		bottom.AddComponent<StickBottom>();
		Menu("LevelSelect");
	}
}
