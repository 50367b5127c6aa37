/*
 * Theories drive the quiz scenes into chosen states by calling their methods or setting their
 * fields, then check the rules across many dealt quizzes or given levels.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// The rules the jobs rest on: the quiz options, the trolley/cart rule, level and unit numbering.
public class Rules
{
	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	public void J6_1WrongOptionsNeverEqualTheQuizWord(int level)
	{
		StartJ6_1(level);
		J6_1_Scene scene = Scene<J6_1_Scene>();
		bool swapped = false;
		// Sixty quizzes are dealt; every collider is switched off first, so Options sees only the
		// options the new quiz enables.
		for (int n = 0; n < 60; n++)
		{
			foreach (Collider2D col in Object.FindObjectsOfType<Collider2D>()) col.enabled = false;
			scene.GenNextQuiz();
			Player.Step();
			// The quiz word is found by the shown QuizPic sprite's index in QuizSpriteList; a word
			// over 12 characters must go in Zone2, and the options equal to the word must number
			// CurRightCount.
			string quiz = scene.QuizStringList[scene.QuizSpriteList.ToList().IndexOf(Get<SpriteRenderer>("QuizPic").sprite)];
			J6_1_Obj[] options = Options();
			Assert.Equal(quiz.Length > 12 ? "Zone2" : null, quiz.Length > 12 ? options[0].transform.parent.name : null);
			Assert.Equal(scene.CurRightCount, options.Count(o => o.text == quiz));
			Assert.All(options, o => Assert.Equal(o.text == quiz, o.bRightQuiz));
			// An article swapped, as " an bus" or " a egg", must turn up in 60 quizzes at level 2
			// and never at level 1.
			swapped |= options.Any(o => o.text.Contains(" an bus") || o.text.Contains(" a egg"));
		}
		Assert.Equal(level == 2, swapped);
	}

	[Theory]
	[InlineData(0, true)]
	[InlineData(1, true)]
	[InlineData(2, false)]
	public void TrolleyAndCartStandForEachOtherInTypesZeroAndOne(int level, bool right)
	{
		Load("J6_2", ("CurLevel", level));
		Click("Btn_Start");
		J6_2_Scene scene = Scene<J6_2_Scene>();
		Card card = CardOf(false);
		(scene.CurQuizText, card.QuizText) = ("trolley", "cart");
		string time = Text("Timer");
		Click(card.name);
		Assert.Equal(right ? "Star_Full" : "Star_Empty", Sprite("Star0"));
		Assert.Equal(right, Seconds(time) - Seconds(Text("Timer")) < 5);
	}

	[Theory]
	[InlineData("J6_1", 1, 1, "Unit 1", "Level 2", "02:30")]
	[InlineData("J6_1", 2, 2, "Unit 2", "Level 1", "03:00")]
	[InlineData("J6_1", 99, 3, "Unit 3", "Level 1", "02:00")]
	[InlineData("J6_2", 1, 1, "Unit 5", "Level 2", "02:30")]
	[InlineData("J6_2", 8, 7, "Unit 11", "Level 1", "02:30")]
	public void LevelsAreNumberedWithinTheirUnits(string game, int saved, int level, string unit, string levelText, string time)
	{
		// A saved level out of range is brought back to the last one (J6_1: 99 gives 3; J6_2: 8
		// gives 7), and the unit and level texts number within the unit.
		Load(game, ("CurLevel", saved));
		Assert.Equal((level, unit, levelText, time), (Scene<Scene>().CurLevel, Text("Unit"), Text("Level"), Text("MissionBoard/Mission_Timer")));
	}

	[Fact]
	public void GetLevelInfoCountsAcrossUnits()
	{
		Load("J6_1");
		J6_1_Scene scene = Scene<J6_1_Scene>();
		// Level indices count across units: level 2 is the first of Unit 2, starting with
		// "swimming pool", and J6_1 has 4 levels in all.
		Assert.Equal("swimming pool", scene.GetLevelInfo(2).QuizList[0]);
		Assert.Equal("grape", scene.GetLevelInfo(3).QuizList[0]);
		Assert.Equal(4, scene.GetTotalLevels());
	}
}
