/*
 * Drives start-up from the first scene. The logo must stay about three seconds and then switch to
 * the start scene, with the shared global objects and eight levels in place. The start button
 * sends a new player through loading into the tutorial scene, later starts reach the menu, and
 * Escape asks to quit.
 */
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void LogoStaysThreeSecondsThenGlobalsAreKeptIntoTheStartScene()
	{
		EngineHost.Reset();
		Scenes.Register();
		EngineHost.LoadScene("LogoScene");
		// 2.9 s sits just inside the three-second hold and the extra 0.5 s lands just past it,
		// pinning the switch between the two waits.
		Play.Wait(2.9f);
		Assert.Equal("LogoScene", EngineHost.ActiveScene);
		Play.Wait(0.5f);
		Assert.Equal("StartScene", EngineHost.ActiveScene);
		Assert.NotNull(GameObject.Find("Global"));
		Assert.True(GlobalData.share && GameSceneManager.share && GameSDKManager.share);
		Assert.Equal(8, Level.all.Count);
		Play.NoErrors();
	}

	[Fact]
	public void StartScreenSendsNewPlayersToTheTutorialOthersToTheMenuAndEscapeQuits()
	{
		Play.Boot();
		Play.Tap("Start", "PlayBtnCallback");
		Assert.Equal("LoadingScene", EngineHost.ActiveScene);
		Play.Wait(3);
		Assert.Equal("S2", EngineHost.ActiveScene);
		Assert.True(GameController.share is NewGuideController);

		Play.Menu();
		Assert.Equal("MenuScene", EngineHost.ActiveScene);
		Assert.True(Play.Active("Canvas/MainMenu"));

		Play.Boot();
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Frame();
		Assert.True(EngineHost.QuitRequested);
		Play.NoErrors();
	}
}
