using System;
using System.Diagnostics;
using System.IO;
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

	public static string Run(string commands, string dataPath = null, int seconds = 180)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "UnityPlayer.dll"))
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
		};
		info.Environment["UNITY_PERSISTENT_DATA_PATH"] = dataPath ?? NewDataPath();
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
	public GameServer Server = new GameServer(17010, 17011);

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
