using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using LocalServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the README's start (the player stand-in) as its own process on a list of commands, against the game server
// stand-in that the "Game" collection starts once on the ports of ServerList.json.
public static class Play
{
	public static string NewDataPath()
	{
		string dir = Path.Combine(Path.GetTempPath(), "selrifen-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	// the shipped StreamingAssets with another server list: the setting's text with each (from, to) replaced
	public static string Assets(params string[] fromTo)
	{
		string shipped = UnityEngine.Application.streamingAssetsPath, dir = NewDataPath();
		foreach (string entry in Directory.GetFileSystemEntries(shipped).Where(e => Path.GetFileName(e) != "ServerList.json"))
		{
			File.CreateSymbolicLink(Path.Combine(dir, Path.GetFileName(entry)), entry);
		}
		string list = File.ReadAllText(Path.Combine(shipped, "ServerList.json"));
		for (int i = 0; i < fromTo.Length; i += 2)
		{
			list = list.Replace(fromTo[i], fromTo[i + 1]);
		}
		File.WriteAllText(Path.Combine(dir, "ServerList.json"), list);
		return dir;
	}

	public static string Run(string commands, string dataPath = null, int seconds = 180, string assets = null)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "UnityPlayer.dll"))
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
		};
		info.Environment["UNITY_PERSISTENT_DATA_PATH"] = dataPath ?? NewDataPath();
		if (assets != null)
		{
			info.Environment["UNITY_STREAMING_ASSETS_PATH"] = assets;
		}
		using (Process p = Process.Start(info))
		{
			p.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
			p.StandardInput.Close();
			var err = p.StandardError.ReadToEndAsync();
			var output = p.StandardOutput.ReadToEndAsync();
			if (!p.WaitForExit(seconds * 1000)) p.Kill(true);
			return output.Result + err.Result + "\nexit=" + (p.HasExited ? p.ExitCode : -1);
		}
	}
}

public class ServerFixture : IDisposable
{
	public GameServer Server = new GameServer(17010, 17011, "http://127.0.0.1:17012/");

	public ServerFixture()
	{
		Server.Start();
	}

	public void Dispose()
	{
		Server.Stop();
	}
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<ServerFixture>
{
}

// A job test: the server of the "Game" collection, and what the tests read off the player's output.
public abstract class GameTest
{
	protected readonly GameServer server;

	protected GameTest(ServerFixture fixture)
	{
		server = fixture.Server;
	}

	// a battle won by the GM panel's 对手投降 after the mulligan, back to the screen it started from; the wait lets the experience
	// show (BattleUI_Sys.ShowExp)
	protected const string Won = "until changeBtn 30; call BattleUI_Sys.onChangeCard; until \"EndTurnButton button\" 30; call UIGM.OnClick 200; until battle_win 30; wait 3; "
		+ "call BattleUI_Sys.返回菜单; wait 2; ";

	// a campaign battle from the war map, won
	protected const string WonBattle = "call WarMap.ShowBattleDesc 1_1; wait 1; call WarMap.ChallengeBattle; " + Won;

	// a new role meets the tutorial at once: its first scripted battle starts on the main screen. A role for another job is
	// made in a run of its own that skips the tutorial with the GM panel's 跳过新手 (&skipnewbie), which the game leaves
	// behind at its next start; the test's own run then logs the role in again.
	protected static void MakeRole(string account, string name, string dataPath = null)
	{
		Play.Run(Login(account) + "until CreatePlayer 30; type CreatePlayer/inputName " + name + "; call CreatePlayer.点击创建角色按钮; " + SkipGuide + "quit", dataPath);
	}

	// the Title's login of a role made by MakeRole, and the same on to its main screen
	protected static string Login(string account)
	{
		return "until textVersion 60; type Title/inputLoginAccount " + account + "; type Title/inputLoginPassword secret01; call Title.DoLogin; ";
	}

	protected static string Main(string account)
	{
		return Login(account) + "until GameMain/playerNameForm/playerName 60; wait 2; ";
	}

	protected const string SkipGuide = "until UIGuideManagerForm(Clone) 60; call UIGM.OnClick 201; wait 1; ";

	// the text of the screen dumped by the n-th "screen" command
	protected static string Screen(string output, int n)
	{
		return output.Split("\n> ").Where(p => p.StartsWith("screen")).ElementAt(n);
	}

	// the battle log that the client's rules engine (BattleStateClient.Logdebug) writes under persistentDataPath
	protected static string BattleLog(string dataPath)
	{
		return string.Concat(Directory.GetFiles(dataPath, "*.txt").Where(f => !f.EndsWith("PlayerPrefs.txt")).Select(File.ReadAllText));
	}

	protected static int Count(string output, string text)
	{
		return Regex.Matches(output, Regex.Escape(text)).Count;
	}

	protected Account WaitFor(string login, Func<Account, bool> state, int seconds = 90)
	{
		for (int i = 0; i < seconds * 20; i++)
		{
			Account a = server.Find(login);
			if (a != null && state(a))
			{
				return a;
			}
			Thread.Sleep(50);
		}
		throw new TimeoutException(login);
	}
}
