/*
 * Runs GameServer in this process on port 0, so the system picks a free loopback port, and reads
 * the bound address back from App.Urls after start. The scenes reach it only through
 * HttpClient.DefaultProxy, which Proxy points at that server or at loopback port 9, where the
 * requests are expected to fail. The static fields start the server once for the class. Because
 * the proxy setting is global, these tests rely on the assembly's parallel runs being off.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using UnityEngine;
using Xunit;
using static Play;

// Progress and the coin machine through the game server's stand-in, started here on a free loopback port.
public class Server
{
	/// <summary>
	/// Field initializers run in order, so App has started before Url reads its address.
	/// </summary>
	static readonly WebApplication App = Start();
	static readonly string Url = App.Urls.First();

	static WebApplication Start()
	{
		WebApplication app = GameServer.Create("http://127.0.0.1:0");
		app.Start();
		return app;
	}

	static void Proxy(bool reachable) => HttpClient.DefaultProxy = new WebProxy(reachable ? Url : "http://127.0.0.1:9");

	/// <summary>
	/// Captures everything written to Console while run executes, including each GET that
	/// GameServer logs in this process; the finally restores the old writer even when run throws.
	/// </summary>
	static string Printed(Action run)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try { run(); }
		finally { Console.SetOut(console); }
		return printed.ToString();
	}

	[Fact]
	public void CompletedLevelSavesProgressAndSendsTheLastLevel()
	{
		Proxy(true);
		Load("J6_2", ("Account", "S100"), ("identity", "S"), ("GameID", "J6_2"), ("CurLevel", 1));
		// Completion is started by the delay animation; the logged query must carry GAME_STATUS as
		// the URL-encoded JSON {"Version":"1.0","LastLevel":2}.
		string printed = Printed(() => { Get<Animation>("DelayObjForLevelComplete").Play(); Player.Wait(1.6f); });
		Assert.Contains("GAME_STATUS=%7B%22Version%22%3A%221.0%22%2C%22LastLevel%22%3A2%7D", printed);
		Assert.Contains("Save game data successful!", printed);
		// Finishing level 1 sets CurLevel 2, stores LastLevel 2 under account and game, names J6_2
		// as the next scene and grants 4 coins.
		Assert.Equal((2, 2, "J6_2", 4), (PlayerPrefs.GetInt("CurLevel"), PlayerPrefs.GetInt("S100_J6_2_LastLevel"), PlayerPrefs.GetString("SceneForNextLevel"), PlayerPrefs.GetInt("CurAddCoin")));
		Assert.True(Get<Animation>("LevelComplete").isPlaying);

		// Level 3 is J6_1's last of 4, so it leads back to GameSelect with no coins and plays the
		// all-cleared animation.
		Load("J6_1", ("CurLevel", 3));
		Scene<J6_1_Scene>().SetLevelComplete();
		Assert.Equal(("GameSelect", 0), (PlayerPrefs.GetString("SceneForNextLevel"), PlayerPrefs.GetInt("CurAddCoin")));
		Assert.True(Get<Animation>("AllLevelCleared").isPlaying);

		// With the proxy pointing nowhere, the save fails: Server Error and Btn_OK show, and OK
		// hides both.
		Proxy(false);
		Load("J6_1", ("Account", "A7"));
		Scene<J6_1_Scene>().SetLevelComplete();
		Player.Step();
		Assert.True(Shown("Server Error") && Shown("Btn_OK"));
		Click("Btn_OK");
		Assert.False(Shown("Server Error") || Shown("Btn_OK"));
	}

	[Fact]
	public void CoinMachinePaysTheStudentAndSavesTheGold()
	{
		Proxy(true);
		// The account starts with 10 gold; Game_SaveUserGold adds to the stored total, so the
		// machine's 4 coins bring it to 14.
		new HttpClient().GetStringAsync(Url + "/WebExtraGame.asmx/Game_SaveUserGold?ACCOUNT_ID=S200&GAME_ID=J6_1&GOLD=10").Wait();
		Load("CoinMachine", ("Account", "S200"), ("identity", "S"), ("GameID", "J6_1"), ("CurAddCoin", 4), ("SceneForNextLevel", "J6_1"));
		Assert.True(Shown("ConnectingMsg"));
		Player.Step();
		Assert.Equal("10", Text("CoinTotal/Total"));
		Assert.False(Shown("ConnectingMsg"));
		Until(() => Find("CoinObj(Clone)") != null, 3f);
		// The pending coins are cleared from the prefs once the first coin appears.
		Assert.Equal(0, PlayerPrefs.GetInt("CurAddCoin"));
		GameObject coin = Find("CoinObj(Clone)");
		Until(() => !coin, 1.5f);
		Find("Bottom").SetActive(false);
		Until(() => Find("CoinObj(Clone)")?.GetComponent<Rigidbody2D>().isKinematic == true, 3f);

		// When Btn_NextLevel turns clickable the count is done: total 14, none left to add, and
		// the server holds 14 for S200.
		Until(() => Get<Collider2D>("Btn_NextLevel").enabled, 6f);
		Assert.Equal(("14", "0"), (Text("CoinTotal/Total"), Text("CoinAdd/Count")));
		// a group each half second over the 4 s that follow the house's GenCoin, not the scene's start
		Assert.InRange(UnityEngine.Object.FindObjectsOfType<SpriteRenderer>().Count(r => r.name.StartsWith("CoinGroup")), 7, 8);
		Assert.Contains("\"value\":14", new HttpClient().GetStringAsync(Url + "/WebExtraGame.asmx/Game_GetUserGold?ACCOUNT_ID=S200").Result);
		Click("Btn_NextLevel");
		Assert.Equal("J6_1", Player.LoadedScene);
	}

	[Theory]
	[InlineData("", true)]
	[InlineData("S300", false)]
	public void CoinMachineShowsTheServerErrorAndTheWayOn(string account, bool reachable)
	{
		// An empty account reaches the server but gets error 10300, and S300 cannot reach it; both
		// show the error with Btn_NextLevel enabled, and CurAddCoin stays 4.
		Proxy(reachable);
		Load("CoinMachine", ("Account", account), ("identity", "S"), ("CurAddCoin", 4));
		Player.Step();
		Assert.True(Shown("Server Error") && Shown("Btn_OK"));
		Assert.True(Get<Collider2D>("Btn_NextLevel").enabled);
		Click("Btn_OK");
		Assert.False(Shown("Server Error"));
		Assert.Equal(4, PlayerPrefs.GetInt("CurAddCoin"));
	}
}
