/*
 * Holds the helpers every test class uses. Load clears the prefs and seeds the random generator
 * with 7 before loading, so each test starts from the same state and the same dealt quizzes.
 * Lookups go by object path through Player.Find, and Until runs frames until a condition holds or
 * simulated time runs out. The static constructor runs once before first use, setting
 * PlayerPrefs.FilePath to null and registering the scenes.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Drives the example's scenes on the engine stand-in as a player would.
static class Play
{
	static Play()
	{
		PlayerPrefs.FilePath = null;
		Scenes.Register();
	}

	public static void Load(string scene, params (string key, object value)[] prefs)
	{
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(7);
		foreach ((string key, object value) in prefs)
		{
			// Ints go to SetInt and every other value is cast to string, so a value of another
			// type throws.
			if (value is int i) PlayerPrefs.SetInt(key, i);
			else PlayerPrefs.SetString(key, (string)value);
		}
		Player.Load(scene);
	}

	public static GameObject Find(string path) => Player.Find(path);
	public static T Get<T>(string path) => Find(path).GetComponent<T>();
	public static string Text(string path) => Get<Text>(path).text;
	public static bool Shown(string path) => Get<Renderer>(path).enabled;
	public static string Sprite(string path) => Get<SpriteRenderer>(path).sprite.name;

	/// <summary>
	/// Reads "mm:ss": "02:05" gives 2 × 60 + 5 = 125.
	/// </summary>
	public static int Seconds(string mmss) => int.Parse(mmss.Substring(0, 2)) * 60 + int.Parse(mmss.Substring(3));

	public static void Click(string path) => Assert.True(Player.Click(Find(path)), path + " could not be clicked");

	public static void Until(Func<bool> done, float seconds = 30f)
	{
		// Each step adds Player.FrameTime, so the limit is in simulated seconds; the final Assert
		// reports a timeout.
		for (float t = 0f; t < seconds && !done(); t += Player.FrameTime) Player.Step();
		Assert.True(done(), "waited " + seconds + " s");
	}

	public static T Scene<T>() => Get<T>("Scene");

	// J6-1: the options of the current quiz, clickable once the quiz is shown.
	public static J6_1_Obj[] Options() => Enumerable.Range(0, 3).Select(z => Find("Zone" + z)).Where(z => z.activeInHierarchy)
		.SelectMany(z => z.GetComponentsInChildren<J6_1_Obj>()).Where(o => o.GetComponent<Collider2D>().enabled).ToArray();

	public static void StartJ6_1(int level = 0, params (string, object)[] prefs)
	{
		// CurLevel is appended after the given prefs, so it is set last and wins over any CurLevel
		// passed in.
		Load("J6_1", prefs.Append(("CurLevel", level)).ToArray());
		Click("Btn_Start");
	}

	// J6-2: a shown card whose text is (or is not) the quiz's.
	public static Card CardOf(bool right)
	{
		J6_2_Scene scene = Scene<J6_2_Scene>();
		Card card = null;
		// Polls the three cards for up to 60 s and keeps the first clickable one whose QuizText
		// does, or does not, match the quiz, as asked; the assignment inside the lambda keeps the
		// card found.
		Until(() => (card = Enumerable.Range(0, 3).Select(i => Get<Card>("Card" + i))
			.FirstOrDefault(c => c.GetComponent<Collider2D>().enabled && (c.QuizText == scene.CurQuizText) == right)) != null, 60f);
		return card;
	}
}
