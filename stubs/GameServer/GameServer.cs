// Stands in for the game's web server (WebExtraGame.asmx): it answers the three calls the scripts make,
// keeping gold and saved game data per account in memory. It listens on 127.0.0.1:8082 only; the player
// reaches it through the standard http_proxy setting, so it receives the scripts' own URLs.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

public static class GameServer
{
	public static void Main(string[] args) => Create("http://127.0.0.1:8082").Run();

	public static WebApplication Create(string url)
	{
		WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
		builder.Logging.ClearProviders();
		WebApplication app = builder.Build();
		app.Urls.Add(url);
		ConcurrentDictionary<string, int> gold = new ConcurrentDictionary<string, int>();
		ConcurrentDictionary<string, string> gameData = new ConcurrentDictionary<string, string>();
		app.MapGet("/WebExtraGame.asmx/Game_GetUserGold", (HttpRequest request) =>
			Answer(request, account => gold.GetValueOrDefault(account)));
		app.MapGet("/WebExtraGame.asmx/Game_SaveUserGold", (HttpRequest request) =>
			Answer(request, account => gold.AddOrUpdate(account, Number(request, "GOLD"), (_, total) => total + Number(request, "GOLD"))));
		app.MapGet("/WebExtraGame.asmx/Game_SaveUserData", (HttpRequest request) =>
		{
			return Answer(request, account =>
			{
				gameData[account + "/" + request.Query["GAME_ID"]] = request.Query["GAME_STATUS"];
				return 1;
			});
		});
		return app;
	}

	static int Number(HttpRequest request, string name) => int.TryParse(request.Query[name], out int n) ? n : 0;

	// An XML <string> whose text is the JSON the scripts read: error 10200 and the value, or 10300 without an account.
	static IResult Answer(HttpRequest request, Func<string, int> value)
	{
		Console.WriteLine("GET " + request.Path + request.QueryString);
		string account = request.Query["ACCOUNT_ID"];
		string json = string.IsNullOrEmpty(account)
			? "{\"errors\":{\"error\":\"10300\"},\"values\":{\"value\":0}}"
			: "{\"errors\":{\"error\":\"10200\"},\"values\":{\"value\":" + value(account) + "}}";
		XElement answer = new XElement(XName.Get("string", "http://tempuri.org/"), json);
		return Results.Content("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" + answer, "text/xml");
	}
}
