/*
 * The tests call static helpers of Scene, ST_Util, the two quiz scenes and Timer directly, on
 * objects built in code rather than loaded from scenes. Letters and Digits are fake sprite sets
 * whose two numbers, going by the positions these tests expect, act as width 1 and height 2, so
 * each expected x or y follows from counts of those sizes. The assembly attribute turns off
 * xUnit's parallel runs for every test class, because they share static state such as PlayerPrefs,
 * Player and HttpClient.DefaultProxy.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Rules that need no scene: the server chosen by account, the word and number layout, the timer's text.
public class Layout
{
	/// <summary>
	/// As the tests below use it, index 0 is A, 26 is a and 51 is z, then 52 to 59 are space, '-',
	/// apostrophe, '?', '.', ',', '_' and é.
	/// </summary>
	static readonly Sprite[] Letters = Enumerable.Range(0, 60).Select(i => new Sprite("L" + i, 1f, 2f)).ToArray();
	static readonly Sprite[] Digits = Enumerable.Range(0, 10).Select(i => new Sprite("D" + i, 1f, 2f)).ToArray();

	static GameObject Letter()
	{
		GameObject letter = Player.Prefab("Letter");
		letter.AddComponent<SpriteRenderer>();
		return letter;
	}

	static string[] Sprites(GameObject word) => word.GetComponentsInChildren<SpriteRenderer>().Select(r => r.sprite.name).ToArray();
	static float[] Xs(GameObject word) => word.GetComponentsInChildren<SpriteRenderer>().Select(r => r.transform.localPosition.x).ToArray();

	[Theory]
	[InlineData("", "cn")]
	[InlineData("A1234", "cn")]
	[InlineData("B1234", "cn")]
	[InlineData("S1234", "tw")]
	[InlineData("I1234", "tw")]
	[InlineData("34001", "cn")]
	[InlineData("35001", "tw")]
	public void ServerNameFollowsTheAccount(string account, string server)
	{
		Assert.Equal("http://" + server + ".lordenex.example:8082", Scene.GetServerName(account));
	}

	[Fact]
	public void MakeWordPlacesLettersPunctuationAndAccentsAndCentres()
	{
		// Capitals, small letters, punctuation, é and even the space each map to their own sprite,
		// so ten characters give ten letters.
		GameObject word = ST_Util.MakeWord(Player.Prefab("Word"), Letter(), "Az -'?.,_\u00e9", Letters, Color.white, 0.5f);
		Assert.Equal(new[] { "L0", "L51", "L52", "L53", "L54", "L55", "L56", "L57", "L58", "L59" }, Sprites(word));
		// each letter one width and the offset after the last, the whole moved left by half the row's width
		float[] xs = Xs(word);
		Assert.Equal(-7.25f, xs[0], 3);
		Assert.All(xs.Skip(1), (x, i) => Assert.Equal(1.5f, x - xs[i], 3));
	}

	[Fact]
	public void MakeWordOnTwoRowsPutsTheSecondWordUnderTheFirst()
	{
		// With the two-row flag the space gives no letter: four letters, and the second word
		// starts at the first's x, one letter height (2) lower.
		GameObject word = ST_Util.MakeWord(Player.Prefab("Word"), Letter(), "ab cd", Letters, null, 0f, 0f, true);
		Transform[] letters = word.transform.Cast<Transform>().ToArray();
		Assert.Equal(4, letters.Length);
		Assert.Equal(letters[0].localPosition.x, letters[2].localPosition.x, 3);
		Assert.Equal(letters[0].localPosition.y - 2f, letters[2].localPosition.y, 3);
	}

	[Fact]
	public void MakeNumberAndNegativeNumberLayDigitsFromTheRight()
	{
		// Digits are laid from the lowest: 305 gives 5, 0 and 3 at x 1, 0 and -1, so they read 305
		// from left to right.
		GameObject number = ST_Util.MakeNumber(Player.Prefab("Number"), Letter(), 305, Digits);
		Assert.Equal(new[] { "D5", "D0", "D3" }, Sprites(number));
		float[] xs = Xs(number);
		Assert.Equal(new[] { 1f, 0f, -1f }, xs);

		// The minus of -42 is Letters[53] and sits left of the 4.
		GameObject negative = ST_Util.MakeNegativeNumber(Player.Prefab("Number"), Letter(), -42, Digits, Letters);
		Assert.Equal(new[] { "D2", "D4", "L53" }, Sprites(negative));
		Assert.True(Xs(negative)[2] < Xs(negative)[1]);
	}

	[Fact]
	public void TwoColourMakeWordColoursTheLettersBeforeTheIndex()
	{
		// Both scenes' MakeWord colour the letters before index 2 with the first colour and the
		// rest with the second; with no spacing, the three letters sit at -1.5, -0.5 and 0.5.
		Color orange = new Color32(255, 158, 118, 255);
		foreach (GameObject word in new[] {
			J6_1_Scene.MakeWord(Player.Prefab("Word"), Letter(), "ab_", Letters, orange, 2, Color.white),
			J6_2_Scene.MakeWord(Player.Prefab("Word"), Letter(), "ab_", Letters, orange, 2, Color.white) })
		{
			Assert.Equal(new[] { "L26", "L27", "L58" }, Sprites(word));
			Assert.Equal(new[] { orange, orange, Color.white }, word.GetComponentsInChildren<SpriteRenderer>().Select(r => r.color));
			Assert.Equal(new[] { -1.5f, -0.5f, 0.5f }, Xs(word));
		}
	}

	[Fact]
	public void BoundsShowHideAndDescendants()
	{
		GameObject parent = new GameObject("Parent");
		GameObject child = new GameObject("Child");
		child.transform.SetParent(parent.transform);
		child.transform.position = new Vector3(3f, 0f);
		GameObject grandchild = new GameObject("Grandchild");
		grandchild.transform.SetParent(child.transform);
		parent.AddComponent<SpriteRenderer>().sprite = new Sprite("Box", 2f, 2f);
		child.AddComponent<SpriteRenderer>().sprite = new Sprite("Box", 2f, 2f);
		// Two 2-wide boxes at x 0 and 3 span -1 to 4, so the size is 5 and the centre 1.5; once
		// the child is inactive, GetMaxBounds leaves it out unless its second argument is true.
		Assert.Equal(5f, ST_Util.GetRenderBounds(parent).size.x, 3);
		Assert.Equal(1.5f, ST_Util.GetMaxBounds(parent).center.x, 3);
		child.SetActive(false);
		Assert.Equal(2f, ST_Util.GetMaxBounds(parent).size.x, 3);
		Assert.Equal(5f, ST_Util.GetMaxBounds(parent, true).size.x, 3);
		Assert.Same(grandchild, ST_Util.FindDescendantObject(parent, "Grandchild"));
		Assert.Null(ST_Util.FindDescendantObject(parent, "Nobody"));
		// HideObject sets z to -50, and ShowObject puts it back to 0 with x kept.
		ST_Util.HideObject(child);
		Assert.Equal(-50f, child.transform.position.z);
		ST_Util.ShowObject(child);
		Assert.Equal((3f, 0f), (child.transform.position.x, child.transform.position.z));
	}

	[Fact]
	public void TimerShowsMinutesAndSeconds()
	{
		GameObject obj = new GameObject("Timer");
		obj.AddComponent<Text>();
		obj.AddComponent<Timer>().SetTime(125);
		// 125 s is 2 minutes and 5 seconds, shown zero-padded as 02:05.
		Assert.Equal("02:05", obj.GetComponent<Text>().text);
	}
}
