using Xunit;

public class StartTests
{
	[Fact]
	public void BootRunsThroughLaunchToTheTitleScreenWithTheGameData()
	{
		System.Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Play.NewDataPath());
		UnityPlayer.Player player = new UnityPlayer.Player(System.Console.Out);
		player.Boot();
		Assert.True(player.Execute("until textVersion 60"));
		Assert.Equal("Title", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		var screen = player.Screen();
		Assert.Contains(screen, l => l.StartsWith("Title/textVersion") && l.Contains("Ver 1.0.0"));
		Assert.Contains(screen, l => l.StartsWith("Title/dropdownServers") && l.Contains("127.0.0.1"));
		Assert.Equal(17010, Selrifen.NetWorker.Networker.Instance.Port);
		Assert.Equal("127.0.0.1", Selrifen.NetWorker.Networker.Instance.IP);
		Assert.Equal(4, SrcFactory.t_headContainer.GetList.Count);
		Assert.NotEmpty(GameDatas.Cards_Dic);
		Assert.NotNull(GameDatas.clientGameData);
		player.Execute("quit");
	}
}
