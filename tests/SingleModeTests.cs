/*
 * Plays each single mode through Play.Single and checks how its rounds end: ball counts, the
 * clock, shot spots, challenge levels, relive offers and rewards. Most shots are sent straight to
 * ShootBase.EventOnGoal, EventOnFail or EventShoot, so the results don't depend on ball physics.
 * The waits after them let the end-of-round timers run. Fail reports the given number of missed
 * shots for the controller's shooter.
 */
using UnityEngine;
using Xunit;

public class SingleModeTests
{
	static void Fail(SingleModelController c, int times)
	{
		for (int i = 0; i < times; i++) ShootBase.EventOnFail(c._player.shootor);
	}

	[Fact]
	public void ArcadeInFreePlayEndsWhenTheBallsRunOutPaysItsRewardAndKeepsTheRecord()
	{
		// a mission and a stage left from before are cleared
		SingleModelController c = Play.Single(SingleType.ARCADE, null, 0, () =>
		{
			GameManager.share.currentTask = Task.all[1];
			GameManager.share.currentLevel = Level.all[1];
		});
		Assert.Equal("S1", EngineHost.ActiveScene);
		Assert.Null(GameManager.share.currentTask);
		Assert.Null(GameManager.share.currentLevel);
		Play.Shoot();
		Play.Shoot();
		Fail(c, 5);
		// Once the last ball is spent and 1.1 s pass, the arcade extra-ball offer shows, and
		// tapping GameOver declines it and ends the round.
		Play.Wait(1.1f);
		Assert.True(Play.Active("ArcadeExtra"));
		Play.Tap("Arcade", "GameOver");
		Assert.True(Play.Active("GameOver"));
		// score 6 / 2 + 2 per clean goal
		Assert.Equal(7, Play.Coins);
		Assert.Equal(6, GlobalData.share.GetSingleRecord(SingleType.ARCADE));
		Play.NoErrors();
	}

	[Fact]
	public void CountModesLoseABallOnAMissAndOfferExtraBallsAtZero()
	{
		// Each pass boots a fresh run, so the two modes share no state.
		foreach (SingleType type in new[] { SingleType.ARCADE, SingleType.NOT_MISS })
		{
			SingleModelController c = Play.Single(type);
			int balls = c._ballCount;
			Fail(c, 1);
			Assert.Equal((balls - 1).ToString(), Play.Text("BallPanel/Balls"));
			// Using up the remaining balls brings the extra-ball menu, not the game-over screen.
			Fail(c, balls - 1);
			Play.Wait(1.1f);
			Assert.True(c._extraMenu.gameObject.activeSelf);
			Assert.False(Play.Active("GameOver"));
		}
	}

	[Fact]
	public void FreeThrowReturnsToItsFixedPointWhileArcadeMoves()
	{
		SingleModelController c = Play.Single(SingleType.FREE_THROW);
		// After a goal and after a miss alike, free throw turns the shooter back to 0 degrees with
		// the ball at (0, 0, -4). Arcade turns to a new angle after a miss.
		ShootBase.EventOnGoal(GoalType.CLEAR, c._player.shootor);
		Play.Wait(1.5f);
		Assert.Equal(0f, c._player.shootor.transform.localEulerAngles.y, 2);
		Assert.True(Vector3.Distance(new Vector3(0, 0, -4), c._player.shootor._currentBall.transform.position) < 0.01f);
		Fail(c, 1);
		Play.Wait(1.5f);
		Assert.Equal(0f, c._player.shootor.transform.localEulerAngles.y, 2);
		Assert.True(Vector3.Distance(new Vector3(0, 0, -4), c._player.shootor._currentBall.transform.position) < 0.01f);
		Assert.Equal("4", Play.Text("BallPanel/Balls"));

		c = Play.Single(SingleType.ARCADE);
		float angle = c._player.shootor.transform.localEulerAngles.y;
		Fail(c, 1);
		Assert.NotEqual(angle, c._player.shootor.transform.localEulerAngles.y);
	}

	[Fact]
	public void ThreePointMovesToTheNextSpotEveryFiveShotsAndEndsAfterTwentyFive()
	{
		SingleModelController c = Play.Single(SingleType.THREE_POINT);
		ShootBase shooter = c._player.shootor;
		// Three-point starts at 300 degrees. Five shots count the balls down to 20 of 25, and the
		// miss that follows moves the shooter 30 degrees, to 330.
		Assert.Equal(300f, shooter.transform.localEulerAngles.y, 1);
		for (int i = 0; i < 5; i++) ShootBase.EventShoot(shooter);
		Assert.Equal("20 / 25", Play.Text("ThreeBalls"));
		ShootBase.EventOnFail(shooter);
		Play.Wait(1);
		Assert.Equal(330f, shooter.transform.localEulerAngles.y, 1);
		for (int i = 0; i < 20; i++) ShootBase.EventShoot(shooter);
		Assert.Equal("0 / 25", Play.Text("ThreeBalls"));
		// The last of the 25 shots does not end the round by itself. The miss after it ends the
		// round, with no extra-ball offer.
		Assert.False(Play.Active("GameOver"));
		ShootBase.EventOnFail(shooter);
		Play.Wait(1.1f);
		Assert.True(Play.Active("GameOver"));
		Assert.False(c._extraMenu.gameObject.activeSelf);
		Play.NoErrors();
	}

	[Fact]
	public void TimeAttackOffersExtraTimeWhenTheClockRunsOut()
	{
		SingleModelController c = Play.Single(SingleType.TIME_ATTACK);
		// The clock reads 29 after Play.Single's wait and is still running 28 seconds later. After
		// 2.5 s more it shows 0 along with the extra-time offer.
		Assert.Equal("29", Play.Text("TimePanel/Time"));
		Play.Wait(28);
		Assert.False(c._extraMenu.gameObject.activeSelf);
		Play.Wait(2.5f);
		Assert.Equal("0", Play.Text("TimePanel/Time"));
		Assert.True(c._extraMenu.gameObject.activeSelf);
		Play.NoErrors();
	}

	[Fact]
	public void ChallengeTargetsGrowPastTheTableAndProgressIsSavedOnlyEveryFifthLevel()
	{
		// Saved progress of level 3 with 20 points starts the run at level 4, whose target shows
		// 15.
		ChallengeController c = (ChallengeController)Play.Single(SingleType.CHALLENGE, null, 0,
			() => GlobalData.share.SaveChallengeProgress(new ChallengeProgress { level = 3, score = 20 }));
		Assert.Equal(6, c.GetTarget(1));
		Assert.Equal(30, c.GetTarget(9));
		Assert.Equal(33, c.GetTarget(10));
		Assert.Equal(533, c.GetTarget(12));
		Assert.Equal(4, c._currentLevel);
		Assert.Equal("15", Play.Text("TargetPanel/Target"));

		// TimeOut ends a level. Clearing level 4 stores 4 in CD_Level, while clearing level 5
		// leaves it at 4 and keeps the record at the saved 20.
		c.TimeOut();
		Play.Wait(1.1f);
		Assert.Equal(ChallengeState.SUCCESS, c._state);
		Assert.Equal(4, PlayerPrefs.GetInt("CD_Level"));
		c.NextLevel();
		c.TimeOut();
		Play.Wait(1.1f);
		Assert.Equal(ChallengeState.SUCCESS, c._state);
		Assert.Equal(5, c._currentLevel);
		Assert.Equal(4, PlayerPrefs.GetInt("CD_Level"));
		Assert.Equal(20, GlobalData.share.GetSingleRecord(SingleType.CHALLENGE));
		Play.NoErrors();
	}

	[Fact]
	public void AVideoReliveGivesTheExtraBallsOnceARoundAndNeedsAVideo()
	{
		// The first video relive gives 3 balls and closes the menu. A second one in the same round
		// gives none and leaves the menu open.
		SingleModelController c = Play.Single(SingleType.ARCADE);
		Fail(c, 5);
		Play.Wait(1.1f);
		Play.Tap("ArcadeExtra", "VideoRelive");
		Assert.Equal("3", Play.Text("BallPanel/Balls"));
		Assert.False(c._extraMenu.gameObject.activeSelf);
		Play.Wait(4);
		Fail(c, 3);
		Play.Wait(1.1f);
		Play.Tap("ArcadeExtra", "VideoRelive");
		Assert.Equal("0", Play.Text("BallPanel/Balls"));
		Assert.True(c._extraMenu.gameObject.activeSelf);

		c = Play.Single(SingleType.TIME_ATTACK);
		// While no video is available, relive leaves the clock at 0. Once a video is available, it
		// adds 15 seconds.
		GameSDKManager.share._videoUnavailable = true;
		Play.Wait(31.5f);
		Play.Tap("TimeAttackExtra", "VideoRelive");
		Assert.Equal("0", Play.Text("TimePanel/Time"));
		GameSDKManager.share._videoUnavailable = false;
		Play.Tap("TimeAttackExtra", "VideoRelive");
		Assert.Equal("15", Play.Text("TimePanel/Time"));
		Play.NoErrors();
	}

	[Fact]
	public void RewardCountsHalfTheScoreTwoPerCleanGoalAndFivePerBoardGoal()
	{
		// Half of 7 rounds down to 3; add 2 for each of the two clean goals and 5 for the board
		// goal, so 3 + 4 + 5 = 12. ResetCond brings the reward back to 0.
		RewardCond cond = new RewardCond { score = 7, clearGoals = 2, hoopGoals = 1 };
		Assert.Equal(12, cond.GetReward());
		cond.ResetCond();
		Assert.Equal(0, cond.GetReward());
	}
}
