/*
 * Runs missions from the task list through play, claiming and skipping, and from failed runs
 * through skip and retry. GameManager.share holds the current level and task: starting a mission
 * clears the level, and a retry keeps the task.
 */
using UnityEngine;
using Xunit;

public class MissionTests
{
	[Fact]
	public void AMissionStartsItsModeIsFinishedByItsTargetThenClaimedOrSkipped()
	{
		Play.Menu();
		// A level is set first so that GoTask can be seen clearing it.
		GameManager.share.currentLevel = Level.all[1];
		Play.Tap("MenuManager", "OpenPanel", "Missions");
		Assert.Equal(6, Play.Count("TaskItem(Clone)"));
		Assert.Equal("Mission 1", Play.Text("TaskItem(Clone)/_title"));
		Play.Tap("TaskItem(Clone)", "GoTask");
		Assert.Null(GameManager.share.currentLevel);
		Play.Wait(6);
		Assert.Equal("S1", EngineHost.ActiveScene);
		Play.Shoot();
		Assert.False(Play.Active("MissionSucceed"));
		// Two 3-point shots finish mission 1.
		Play.Shoot();
		Assert.True(Play.Active("MissionSucceed"));
		Assert.True(Task.all[1].Finished);

		Play.Tap("MissionSucceed", "GoMenu");
		Play.Wait(0.1f);
		Play.Tap("MenuManager", "OpenPanel", "Missions");
		Assert.True(Play.Active("TaskItem(Clone)/_panel2"));
		Play.Tap("TaskItem(Clone)", "GetReward");
		// Claiming pays 50 and removes the claimed item, leaving 5 items with Mission 2 first.
		Assert.Equal(50, Play.Coins);
		Assert.Equal(5, Play.Count("TaskItem(Clone)"));
		Assert.Equal("Mission 2", Play.Text("TaskItem(Clone)/_title"));

		Play.Tap("TaskItem(Clone)", "Skip");
		Play.Tap("ConfirmDialog(Clone)", "ConfirmCallback");
		// Skipping Mission 2 costs 30 of the 50 coins and marks its bonus as taken without playing
		// it.
		Assert.Equal(20, Play.Coins);
		Assert.True(Task.all[2].GetBonus);
		Assert.Equal(4, Play.Count("TaskItem(Clone)"));
		Play.NoErrors();
	}

	[Fact]
	public void SkippingWithoutTheCoinsOpensTheGoldShop()
	{
		Play.Menu();
		Play.Tap("MenuManager", "OpenPanel", "Missions");
		Play.Tap("TaskItem(Clone)", "Skip");
		Play.Tap("ConfirmDialog(Clone)", "ConfirmCallback");
		Assert.True(Play.Active("Shop/Panel_Gold"));
		// With no coins, confirming opens the gold shop, leaves the dialog up and leaves the bonus
		// unclaimed.
		Assert.True(Play.Active("ConfirmDialog(Clone)"));
		Assert.False(Task.all[1].GetBonus);
	}

	[Fact]
	public void AFailedMissionCanBeSkippedForCoinsAndPaysItsBonus()
	{
		// Mission 6 runs in three point mode and fails after three misses.
		SingleModelController c = Play.Single(SingleType.THREE_POINT, null, 6);
		for (int i = 0; i < 3; i++)
		{
			ShootBase.EventShoot(c._player.shootor);
			ShootBase.EventOnFail(c._player.shootor);
		}
		Assert.True(Play.Active("MissionFailed"));
		Play.Tap("MissionFailed", "Skip");
		// With no coins, Skip leaves the game in the mission's scene.
		Assert.Equal("S5", EngineHost.ActiveScene);

		GlobalData.share.AddUserMoney(MoneyType.Coin, 60);
		Play.Tap("MissionFailed", "Skip");
		// With 60 coins the skip costs 50, leaving 10, and pays the mission's 8 cash before
		// returning to the mission panel.
		Assert.Equal(10, Play.Coins);
		Assert.Equal(8, Play.Cash);
		Assert.True(Task.all[6].GetBonus);
		Play.Wait(0.1f);
		Assert.Equal("MenuScene", EngineHost.ActiveScene);
		Assert.True(Play.Active("Canvas/Missions"));
		Play.NoErrors();
	}

	[Fact]
	public void RetryAfterAFailedMissionPlaysItsModeAgainWithTheMissionStillSet()
	{
		SingleModelController c = Play.Single(SingleType.ARCADE, null, 1);
		for (int i = 0; i < 5; i++) ShootBase.EventOnFail(c._player.shootor);
		Play.Wait(1.1f);
		Play.Tap("Arcade", "GameOver");
		Assert.True(Play.Active("MissionFailed"));
		// Energy is recorded here to show that the retry spends none.
		int energy = EnergyAssistant.share.EnergyCount;

		Play.Tap("MissionFailed", "Retry");
		Play.Tap("LevelDetail(Clone)", "Play");
		Play.Wait(6);
		Assert.Equal("S1", EngineHost.ActiveScene);
		Assert.Same(Task.all[1], GameManager.share.currentTask);
		Assert.Equal(energy, EnergyAssistant.share.EnergyCount);
		Play.Shoot();
		Play.Shoot();
		Assert.True(Play.Active("MissionSucceed"));
		Assert.True(Task.all[1].Finished);
		Play.NoErrors();
	}
}
