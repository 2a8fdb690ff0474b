/*
 * Drives a fresh game with scripted waits, key presses and clicks, and checks which level is
 * loaded: boot turns to the title near two seconds, and the title opens the lobby after a key and
 * a wait, or at once through the banner.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void BootLoadsTheTitleAfterTwoSeconds()
	{
		using (var game = new GameRun())
		{
			game.Do("wait 1.9");
			Assert.Equal(0, Application.loadedLevel);
			game.Do("wait 0.2");
			Assert.Equal(1, Application.loadedLevel);
		}
	}

	[Fact]
	public void AKeyOnTheTitleOpensTheLobby()
	{
		using (var game = new GameRun())
		{
			// The key comes at 2.1 s, on the title; 2.9 s later the title is still loaded, and the
			// next 0.2 s brings the lobby.
			game.Do("wait 2.1\nkey\nwait 2.9");
			Assert.Equal(1, Application.loadedLevel);
			string shown = game.Do("wait 0.2\nshow ui/panel_1");
			Assert.Equal(2, Application.loadedLevel);
			Assert.Contains("pos_top/top/resource/text_cash: 300", shown);
			Assert.Contains("wait/pos_list/list/btn_slot/text_count: 3 / 20", shown);
		}
	}

	[Fact]
	public void ClosingTheBannerOpensTheLobbyAtOnce()
	{
		using (var game = new GameRun())
		{
			game.Do("wait 2.1\nkey\nwait 0.5\nclick banner/btn_close");
			Assert.Equal(2, Application.loadedLevel);
		}
	}
}
