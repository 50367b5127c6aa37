/*
 * Each test loads a scene through Play.Load, which gives fresh prefs and a fixed random seed, then
 * drives it by clicks, key presses and simulated time. It then asserts the sprites, texts, prefs
 * and scene changes a player would see. The J6_1 and J6_2 tests find clickable options and cards
 * through Play.Options and Play.CardOf, so they need not know where the dealt quiz puts its right
 * answer. A few tests build bare GameObjects with one component added by hand to check the timer,
 * counter and screen-offset scripts outside a scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

// One test a job of shared/JOBS.md, through the scenes the example builds.
public class Jobs
{
	[Fact]
	public void IntroPlaysItsVoiceAndGoesToGameSelect()
	{
		Load("Intro");
		// After 1.5 s the intro voice must be playing while the title has not yet started its
		// sprite change; the sparkle sprite must then change within a further 0.3 s.
		Player.Wait(1.5f);
		Assert.True(Get<AudioSource>("GARVERIO_Intro").isPlaying);
		Assert.False(Get<ChangeSpriteOneTime>("Title").bPlay);
		Assert.Equal("Title0", Sprite("Title"));
		string sparkle = Sprite("Sparkle");
		Player.Wait(0.3f);
		Assert.NotEqual(sparkle, Sprite("Sparkle"));
		// Left alone, the intro moves on to GameSelect within 5 s; the second load checks that
		// Btn_Next goes there at once.
		Until(() => Player.LoadedScene == "GameSelect", 5f);

		Load("Intro");
		Click("Btn_Next");
		Assert.Equal("GameSelect", Player.LoadedScene);
	}

	[Fact]
	public void GameSelectMovesTheHighlightAndSavesTheGame()
	{
		// GameIdx 1 highlights the second game and saves its ID J6_2 on load; clicking the first
		// icon moves the highlight, animates Game0 and writes index 0, ID J6_1 and that game's
		// version.
		Load("GameSelect", ("GameIdx", 1));
		Assert.True(Shown("Game1/Icon_bk"));
		Assert.Equal("J6_2", PlayerPrefs.GetString("GameID"));
		Click("Icon_J6_1");
		Assert.False(Shown("Game1/Icon_bk"));
		Assert.True(Shown("Game0/Icon_bk"));
		Assert.True(Get<Animation>("Game0").isPlaying);
		Assert.Equal((0, "J6_1", "1.0"), (PlayerPrefs.GetInt("GameIdx"), PlayerPrefs.GetString("GameID"), PlayerPrefs.GetString("J6_1_Version")));
		Click("Btn_Play");
		Assert.Equal("LevelSelect", Player.LoadedScene);

		// Quit is checked twice, once by the button and once by Escape, each from a fresh load.
		Load("GameSelect");
		Click("Btn_Quit");
		Assert.True(Player.HasQuit);
		Load("GameSelect");
		Player.Press(KeyCode.Escape);
		Assert.True(Player.HasQuit);
	}

	[Fact]
	public void LevelSelectPagesThroughUnitsAndLoadsTheLevel()
	{
		Load("LevelSelect", ("GameIdx", 1));
		Assert.False(Find("Btn_PrePage").activeSelf);
		Assert.NotNull(Find("Level2"));
		// Paging runs from unit 0 to the last entry of Scenes.J6_2_UnitLevels, and each page saves
		// its unit under "1-GameUnit".
		for (int unit = 1; unit < Scenes.J6_2_UnitLevels.Length; unit++)
		{
			Assert.True(Find("Btn_NextPage").activeSelf);
			Click("Btn_NextPage");
			Assert.Equal(unit, PlayerPrefs.GetInt("1-GameUnit"));
			Assert.True(Find("Btn_PrePage").activeSelf);
		}
		// On the last page there is no next button and no Level2; Level1 there has index 7, and
		// one page back it has 6.
		Assert.False(Find("Btn_NextPage").activeSelf);
		Assert.Null(Find("Level2"));
		Assert.Equal(7, Get<LevelButton>("Level1").LevelIdx);
		Click("Btn_PrePage");
		Assert.Equal(6, Get<LevelButton>("Level1").LevelIdx);

		// While the menu opened by Btn_Menu is up, clicking Level1 leaves the scene unchanged;
		// after a second Btn_Menu closes it, the same click loads J6_2 at CurLevel 6.
		Click("Btn_Menu");
		Click("Level1");
		Assert.Equal("LevelSelect", Player.LoadedScene);
		Click("Btn_Menu");
		Click("Level1");
		Assert.Equal(("J6_2", 6), (Player.LoadedScene, PlayerPrefs.GetInt("CurLevel")));
	}

	[Fact]
	public void J6_1RightOptionsCountDownAndWrongOnesCostFiveSeconds()
	{
		Load("J6_1");
		Until(() => Options().Length == 3);
		J6_1_Scene scene = Scene<J6_1_Scene>();
		Assert.True(Shown("GARVERIO"));
		Assert.False(Find("MissionBoard").activeSelf);

		// The seeded deal may show only right options, so whole rounds are cleared by clicking
		// every option until a round with a wrong one comes up.
		J6_1_Obj wrong = Options().FirstOrDefault(o => !o.bRightQuiz);
		while (wrong == null)
		{
			foreach (J6_1_Obj o in Options()) Click(o.name);
			Until(() => Options().Length == 3);
			wrong = Options().FirstOrDefault(o => !o.bRightQuiz);
		}
		// A right click lowers CurRightCount by one and makes the dragon happy; 0.6 s later that
		// option's collider is off, so it cannot be clicked twice.
		int right = scene.CurRightCount;
		string quizCount = Text("QuizCount");
		J6_1_Obj first = Options().First(o => o.bRightQuiz);
		Click(first.name);
		Assert.Equal(right - 1, scene.CurRightCount);
		Assert.StartsWith("Dragon_Happy", Sprite("DragonHead"));
		Player.Wait(0.6f);
		Assert.False(first.GetComponent<Collider2D>().enabled);

		// A wrong click costs five seconds: if the timer showed 01:40 (100 s), the next reading
		// must be 94 or 95 s, the extra second allowing for a tick.
		string time = Text("Timer");
		Click(wrong.name);
		Assert.InRange(Seconds(Text("Timer")), Seconds(time) - 6, Seconds(time) - 5);
		Assert.StartsWith("GARVERIO_Sad", Sprite("GARVERIO"));
		Assert.NotNull(Find("MinusTimeObj(Clone)"));
		// Once three options are back, QuizCount is unchanged, so a wrong answer does not finish a
		// quiz.
		Until(() => Options().Length == 3);
		Assert.Equal(quizCount, Text("QuizCount"));

		// Clicking every right option lowers QuizCount by one; after the last quiz the wait for
		// new options is skipped, because the level completes instead.
		for (int left = int.Parse(quizCount); left > 0; left--)
		{
			foreach (J6_1_Obj o in Options().Where(o => o.bRightQuiz)) Click(o.name);
			Assert.Equal((left - 1).ToString(), Text("QuizCount"));
			if (left > 1) Until(() => Options().Length == 3);
		}
		Until(() => scene.bLevelComplete);
		Assert.True(Get<DropPieces>("Scene") != null && Get<Animation>("LevelComplete").isPlaying);
		Until(() => Player.LoadedScene == "CoinMachine");
	}

	[Fact]
	public void J6_2RightCardsFillStarsAndTenCompleteTheLevel()
	{
		Load("J6_2");
		// Hang Ball runs at quarter speed; the first sprite in QuizTextZone is skipped, and the
		// last characters of the other sprites' names spell CurQuizText.
		Until(() => !Find("MissionBoard").activeSelf);
		Assert.Equal(0.25f, Get<Animator>("Hang Ball").speed);
		J6_2_Scene scene = Scene<J6_2_Scene>();
		Assert.Equal(scene.CurQuizText, string.Concat(Find("QuizTextZone").GetComponentsInChildren<SpriteRenderer>().Skip(1).Select(r => r.sprite.name.Last())));

		string time = Text("Timer");
		// A wrong card costs at least 5 s and leaves Star0 empty.
		Click(CardOf(false).name);
		Assert.True(Seconds(Text("Timer")) <= Seconds(time) - 5);
		Assert.Equal("Star_Empty", Sprite("Star0"));
		// Ten right cards fill Star0 to Star9 in order, and the quiz index must never be among the
		// fake ones.
		for (int star = 0; star < 10; star++)
		{
			Card card = CardOf(true);
			Assert.True(Get<SpriteRenderer>(card.name + "/Pic").enabled);
			Assert.DoesNotContain(scene.CurQuizIdx, scene.CurFakeIdxList);
			Click(card.name);
			Assert.Equal("Star_Full", Sprite("Star" + star));
		}
		Until(() => scene.bLevelComplete);
		Until(() => Player.LoadedScene == "CoinMachine");
	}

	[Fact]
	public void SpellingRoundFillsAnsZoneAndCountsTheWordRight()
	{
		// CurLevel 1 gives the spelling round; GenString is sent, with a frame after each, until
		// the word is "ice cream", whose space shows in the blanks.
		Load("J6_2", ("CurLevel", 1));
		Click("Btn_Start");
		J6_2_Scene scene = Scene<J6_2_Scene>();
		do
		{
			Find("Scene").SendMessage("GenString");
			Player.Step();
		}
		while (scene.QuizStringList[scene.CurQuizIdx] != "ice cream");
		Assert.Equal("___ _____", Letters("AnsZone"));
		// Seven letters fill all but the last place; the final m completes the word, making
		// GARVERIO1 happy, filling Star0 and emptying AnsZone within 2 s.
		foreach (char c in "icecrea") Click("Key_" + c);
		Assert.Equal("ice crea_", Letters("AnsZone"));
		Click("Key_m");
		Assert.StartsWith("G_Happy", Sprite("GARVERIO1"));
		Assert.Equal("Star_Full", Sprite("Star0"));
		Until(() => Find("AnsZone").transform.childCount == 0, 2f);

		// For a new word the key pressed cannot be its first letter (z, or y when the word starts
		// with z), so it is wrong: GARVERIO1 turns sad and Star1 stays empty.
		scene.GenString();
		Player.Step();
		Click("Key_" + (scene.QuizStringList[scene.CurQuizIdx][0] == 'z' ? 'y' : 'z'));
		Assert.StartsWith("G_Sad", Sprite("GARVERIO1"));
		Assert.Equal("Star_Empty", Sprite("Star1"));
	}

	/// <summary>
	/// Joins the last character of each sprite name under the zone's first child; in these scenes
	/// that is the letter shown, with '_' for a place not yet filled.
	/// </summary>
	static string Letters(string zone) => string.Concat(Find(zone).transform.GetChild(0).GetComponentsInChildren<SpriteRenderer>().Select(r => r.sprite.name.Last()));

	[Fact]
	public void TimerRunsDownStopsWhilePausedAndEndsTheGame()
	{
		// Two seconds in, the menu freezes the timer for 3 s; 1.1 s after it closes, the reading
		// has dropped by one or two seconds.
		StartJ6_1();
		Player.Wait(2f);
		string time = Text("Timer");
		Click("Btn_Menu");
		Player.Wait(3f);
		Assert.Equal(time, Text("Timer"));
		Click("Btn_Menu");
		Player.Wait(1.1f);
		Assert.InRange(Seconds(Text("Timer")), Seconds(time) - 2, Seconds(time) - 1);

		// Decrease(200) takes the timer past zero; within one frame it must read 00:00 and set
		// bGameOver, and Btn_Restart, once shown, clears that flag.
		Get<Timer>("Timer").Decrease(200);
		Player.Step();
		Assert.Equal("00:00", Text("Timer"));
		Assert.True(Scene<J6_1_Scene>().bGameOver);
		Until(() => Shown("Btn_Restart"));
		Click("Btn_Restart");
		Assert.False(Scene<J6_1_Scene>().bGameOver);

		Load("LevelSelect");
		// TimerLine's x scale is the share of TimeCount left: after 10 of 100 s it is 90/100 =
		// 0.9, and Increase(5) brings it to 95/100 = 0.95.
		GameObject bar = new GameObject("BarTimer");
		bar.AddComponent<Text>();
		bar.AddComponent<Animation>();
		BarTimer barTimer = bar.AddComponent<BarTimer>();
		barTimer.TimeCount = 100;
		GameObject line = new GameObject("TimerLine");
		line.transform.SetParent(bar.transform);
		Player.Wait(10f);
		Assert.Equal(0.9f, line.transform.localScale.x, 2);
		barTimer.Increase(5);
		Player.Step();
		Assert.Equal(0.95f, line.transform.localScale.x, 2);
	}

	[Fact]
	public void MenuPausesMusicAndSoundToggleAndQuitGoesBack()
	{
		Load("CoinMachine");
		// a BK_Music made anew that does not play on awake is started by the scene
		Object.Destroy(Find("BK_Music"));
		Player.Step();
		Scene<Scene>().BK_Music.GetComponent<AudioSource>().playOnAwake = false;
		Scene<Scene>().Start();
		Assert.True(Get<AudioSource>("BK_Music").isPlaying);
		// A Rigidbody2D on Scene is made kinematic by the menu and restored when the menu closes;
		// while the menu is closed Btn_Music takes no click.
		Find("Scene").AddComponent<Rigidbody2D>();
		Click("Btn_Menu");
		Assert.True(Get<Image>("BlackPlane").enabled && Get<Button>("Btn_Quit").enabled && Scene<Scene>().bPause);
		Assert.True(Get<Rigidbody2D>("Scene").isKinematic);
		Click("Btn_Menu");
		Assert.False(Get<Image>("BlackPlane").enabled || Scene<Scene>().bPause || Get<Rigidbody2D>("Scene").isKinematic);
		Assert.False(Player.Click(Find("Btn_Music")));

		Click("Btn_Menu");
		// Btn_Music stops BK_Music and saves PlayMusic 0, and a second click starts it again;
		// Btn_Sound clears bPlaySound, saves PlaySound 0 and shows the Sound_Off sprite.
		AudioSource music = Get<AudioSource>("BK_Music");
		Click("Btn_Music");
		Assert.False(music.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("PlayMusic"));
		Click("Btn_Music");
		Assert.True(music.isPlaying);
		Click("Btn_Sound");
		Assert.False(Scene<Scene>().bPlaySound);
		Assert.Equal(("Sound_Off", 0), (Get<Image>("Btn_Sound").sprite.name, PlayerPrefs.GetInt("PlaySound")));
		Click("Btn_Quit");
		Assert.Equal("LevelSelect", Player.LoadedScene);

		// Player.Load keeps the prefs; the same BK_Music object carries into J6_1 as the only one,
		// with J6_1's clip, and CurLevel 3 gives the unit clip.
		Player.Load("J6_1");
		Assert.Single(Object.FindObjectsOfType<BK_Music>());
		Assert.Equal("BK_J6_1", music.clip.name);
		Player.Press(KeyCode.Escape);
		Assert.Equal("LevelSelect", Player.LoadedScene);
		Load("J6_1", ("CurLevel", 3));
		Assert.Equal("BK_J6_1_Unit", music.clip.name);
	}

	[Fact]
	public void CoinNumKeepsItsCountWithinBoundsAndTicksAtTheEnds()
	{
		// SetNum(9) is clamped to MaxCount 5, and Decrease stops at 0; at either end the text is
		// hidden and Tick shown. With bShowMaxCount off, the text is the count alone.
		GameObject tick = new GameObject("Tick");
		tick.AddComponent<Image>().enabled = false;
		GameObject obj = new GameObject("CoinNum");
		Text text = obj.AddComponent<Text>();
		CoinNum num = obj.AddComponent<CoinNum>();
		(num.MaxCount, num.bShowMaxCount, num.Tick) = (5, true, tick);
		num.SetNum(9);
		Assert.Equal("5/5", text.text);
		num.Decrease(2);
		Assert.Equal("3/5", text.text);
		num.Decrease(4);
		Assert.Equal("0/5", text.text);
		Assert.False(text.enabled);
		Assert.True(tick.GetComponent<Image>().enabled);

		(text.enabled, num.bShowMaxCount, tick.GetComponent<Image>().enabled) = (true, false, false);
		num.Increase(5);
		Assert.Equal("5", text.text);
		Assert.False(text.enabled);
		Assert.True(tick.GetComponent<Image>().enabled);
	}

	[Fact]
	public void ScreenFitFollowsTheCameraAspect()
	{
		Load("LevelSelect");
		Assert.Equal(1280f / 800f, Camera.main.aspect, 3);
		// 16 - 12 x 1.6 = -3.2 units from the design width, moved by
		Assert.Equal(14f + 3.2f, Find("Btn_Menu").transform.position.x, 3);
		// An AdjScreenOffset with bRight false, on a new object at x 0, moves the opposite way, to
		// -3.2, after one frame.
		GameObject left = new GameObject("Left");
		left.AddComponent<AdjScreenOffset>().bRight = false;
		Player.Step();
		Assert.Equal(-3.2f, left.transform.position.x, 3);
	}
}
