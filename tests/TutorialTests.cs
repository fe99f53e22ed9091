/*
 * Runs the first-play tutorial, which Start opens when New_Guide has not been set to 0, as
 * Play.Menu sets it. Taps on the guide layer move through the steps, and Play.Shoot and Play.Miss
 * make the player's swipes. The tests check the guide text, the payouts and the scene reached.
 */
using UnityEngine;
using Xunit;

public class TutorialTests
{
	static NewGuideController StartTutorial()
	{
		Play.Boot();
		Play.Tap("Start", "PlayBtnCallback");
		Play.Wait(4);
		return (NewGuideController)GameController.share;
	}

	[Fact]
	public void TapsSwipeAndThreeGoalsPayTheBonusAndEndTheTutorial()
	{
		StartTutorial();
		Assert.Equal("Hey! Let's shoot!", Play.Text("GuideText"));
		Play.Tap("GuideController(Clone)", "GuideLayerClick");
		Play.Wait(1);
		Assert.StartsWith("Press your finger", Play.Text("GuideText"));
		Play.Shoot();
		Assert.StartsWith("Well done!", Play.Text("GuideText"));
		Assert.Equal("3", Play.Text("GuideController(Clone)/Score"));
		Play.Tap("GuideController(Clone)", "GuideLayerClick");
		Play.Wait(2);
		// Three more goals finish the tutorial: the reward dialog shows, 200 coins and 5 cash are
		// paid, and New_Guide is stored as 0.
		for (int i = 0; i < 3; i++) Play.Shoot();

		Assert.True(Play.Active("RewardDialog"));
		Assert.True(Play.Active("GuideText"));
		Assert.StartsWith("Perfect!", Play.Text("GuideText"));
		Assert.Equal(200, Play.Coins);
		Assert.Equal(5, Play.Cash);
		Assert.Equal(0, PlayerPrefs.GetInt("New_Guide", 1));
		// Going home lands on MenuScene, which opens Stage 1's detail panel a moment later.
		Play.Tap("GuideController(Clone)", "HomeButtonCallback");
		Assert.Equal("MenuScene", EngineHost.ActiveScene);
		Play.Wait(0.1f);
		Assert.Equal("Stage 1", Play.Text("LevelDetail(Clone)/_stageText"));
		Play.NoErrors();
	}

	[Fact]
	public void AMissAtTheShotStepRewindsAndSkippingPaysNothing()
	{
		StartTutorial();
		Play.Tap("GuideController(Clone)", "GuideLayerClick");
		Play.Wait(1);
		// A miss at the shot step sends the guide back to the press instruction, with the finger
		// tip shown.
		Play.Miss();
		Assert.StartsWith("Press your finger", Play.Text("GuideText"));
		Assert.True(Play.Active("TipPanel/Finger"));

		// Skip pauses the game behind a confirm dialog. Cancel resumes play and the dialog is gone
		// after a short wait, while confirm goes to the menu, marks the tutorial done and pays no
		// coins.
		Play.Tap("GuideController(Clone)", "SkipButtonCallback");
		Assert.True(GameController.share.IsPause);
		Play.Tap("ConfirmDialog(Clone)", "CancelCallBack");
		Assert.False(GameController.share.IsPause);
		Play.Wait(0.1f);
		Assert.Null(Host.Find("ConfirmDialog(Clone)", true));

		Play.Tap("GuideController(Clone)", "SkipButtonCallback");
		Play.Tap("ConfirmDialog(Clone)", "ConfirmCallback");
		Assert.Equal("MenuScene", EngineHost.ActiveScene);
		Assert.Equal(0, PlayerPrefs.GetInt("New_Guide", 1));
		Assert.Equal(0, Play.Coins);
		Play.NoErrors();
	}
}
