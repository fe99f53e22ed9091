/*
 * Checks shooting in the single modes. Swipes drive real ball flights, while direct calls to
 * ShootBase.EventOnGoal and EventOnFail score or fail a shot without physics. Each test starts
 * from Play.Single, which boots a fresh engine, so GameController.share and HoopCore.share belong
 * to that run only. The hoop bonus tests fix the slot weights by calling HideBonus, SetPercent and
 * then ShowBonus in that order, so each show starts from a hidden bonus.
 */
using DG.Tweening;
using UnityEngine;
using Xunit;

public class ShootingTests
{
	[Fact]
	public void AStraightSwipeScoresACleanGoalAndASideSwipeMissesToTheFloor()
	{
		// A straight swipe from Play.Shoot is expected to score 3, show the perfect-shot text and
		// use one ball, leaving 5.
		Play.Single(SingleType.ARCADE);
		Play.Shoot();
		Assert.Equal("3", Play.Text("HUD/Score"));
		Assert.Equal("PERFECT SHOT!", Play.Text("PlusScore/_descText"));
		Assert.Equal("5", Play.Text("BallPanel/Balls"));

		// The ball is kept before the side swipe so that the check follows the ball that was
		// thrown. A y below -1.1 after 2.5 s means it reached the floor, which costs a ball but no
		// points.
		BallCore ball = ((SingleModelController)GameController.share)._player.shootor._currentBall;
		Host.Drag(320, 200, 620, 392);
		Play.Wait(2.5f);
		Assert.True(ball.transform.position.y < -1.1f);
		Assert.Equal("4", Play.Text("BallPanel/Balls"));
		Assert.Equal("3", Play.Text("HUD/Score"));
		Play.NoErrors();
	}

	[Fact]
	public void GoalsCheerMoreWithTheComboAndAMissResetsItWhileTheBallPoolIsReused()
	{
		SingleModelController c = Play.Single(SingleType.ARCADE);
		AudioSource sound = GameSoundController.share.GetComponent<AudioSource>();
		Play.Shoot();
		Play.Shoot();
		// Two goals in a row play cheers[1] and then cheers[2], so the sound grows with the combo.
		Assert.Contains(GameSoundController.share.cheers[1], sound.played);
		Assert.Contains(GameSoundController.share.cheers[2], sound.played);
		Play.Miss();
		// The log is cleared after the miss so the next goal is checked on its own. That goal
		// plays cheers[1] again and not cheers[3], which shows the miss reset the combo.
		sound.played.Clear();
		Play.Shoot();
		Assert.Contains(GameSoundController.share.cheers[1], sound.played);
		Assert.DoesNotContain(GameSoundController.share.cheers[3], sound.played);
		// after the fade the first balls are back in the pool: no more than three were made
		Assert.True(c._player.shootor.transform.childCount <= 4);
		// the camera stands behind the ball again, looking at the ring
		Vector3 toRing = (c._player.shootor._ringTrans.position - Camera.main.transform.position).normalized;
		Assert.True(Vector3.Dot(Camera.main.transform.forward, toRing) > 0.99f);
		Play.NoErrors();
	}

	[Fact]
	public void HoopBonusPicksItsSlotByWeightAndAHoopGoalTakesIt()
	{
		SingleModelController c = Play.Single(SingleType.TIME_ATTACK);
		HoopCore hoop = HoopCore.share;
		hoop.HideBonus();
		// A weight of 100 on slot 4 makes it the only choice, and the test expects that slot to be
		// a TIME bonus of 5.
		hoop.SetPercent(new[] { 0, 0, 0, 0, 100 });
		hoop.ShowBonus();
		Assert.Equal(HoopBonusType.TIME, hoop.BonusType);
		Assert.Equal(5, hoop.BonusValue);
		int time = int.Parse(Play.Text("Time"));

		// A hoop goal sent directly scores 2, adds the bonus of 5 to the clock, counts one use in
		// hoopBonus[4] and hides the bonus.
		ShootBase.EventOnGoal(GoalType.HOOP, c._player.shootor);
		Assert.Equal("2", Play.Text("HUD/Score"));
		Assert.Equal(time + 5, int.Parse(Play.Text("Time")));
		Assert.Equal(1, c._player.hoopBonus[4]);
		Assert.False(hoop.IsBonusShow);
		Play.NoErrors();
	}

	[Fact]
	public void ShowBonusPicksTheSlotOwningTheRollAndLeavesNoneWhenWeightsFallShort()
	{
		// Loads S1 directly, without the menus, and runs one frame before HoopCore.share is read.
		EngineHost.Reset();
		Scenes.Register();
		EngineHost.LoadScene("S1");
		EngineHost.Frame();
		HoopCore hoop = HoopCore.share;
		int[] weights = { 20, 20, 20, 30, 10 };
		HoopBonusType[] types = { HoopBonusType.SCORE, HoopBonusType.SCORE, HoopBonusType.SCORE, HoopBonusType.BALL, HoopBonusType.TIME };
		int[] values = { 2, 4, 6, 1, 5 };
		// enough seeds that the rolls land on every edge of the slots
		for (int seed = 0; seed < 600; seed++)
		{
			Random.InitState(seed);
			int r = Random.Range(1, 101);
			// The cumulative weights put the slot edges at 20, 40, 60, 90 and 100. For example, r
			// = 45 is above 40 but not above 60, so it falls in slot 2, which is SCORE 6.
			int slot = r <= 20 ? 0 : r <= 40 ? 1 : r <= 60 ? 2 : r <= 90 ? 3 : 4;
			hoop.HideBonus();
			hoop.SetPercent(weights);
			// The same seed is set again, so ShowBonus is expected to draw the same roll r.
			Random.InitState(seed);
			hoop.ShowBonus();
			Assert.Equal(types[slot], hoop.BonusType);
			Assert.Equal(values[slot], hoop.BonusValue);
			Assert.Same(hoop._bonusSprites[slot], hoop._bonusImage.sprite);
		}

		hoop.HideBonus();
		// With all weights at zero no slot owns any roll, yet the bonus still counts as shown,
		// with type NONE.
		hoop.SetPercent(new[] { 0, 0, 0, 0, 0 });
		hoop.ShowBonus();
		Assert.True(hoop.IsBonusShow);
		Assert.Equal(HoopBonusType.NONE, hoop.BonusType);
		// a second show while lit changes nothing
		hoop.SetPercent(new[] { 100, 0, 0, 0, 0 });
		hoop.ShowBonus();
		Assert.Equal(HoopBonusType.NONE, hoop.BonusType);
	}

	[Fact]
	public void EnergyFireDoublesOnlyAtExactlyOneHundredAndEndsWhenDrained()
	{
		SingleModelController c = Play.Single(SingleType.TIME_ATTACK);
		ShootBase shooter = c._player.shootor;
		// At 33 energy per goal, three clean goals reach 99, one short of the hundred that doubles
		// the score, and the fourth goal brings the doubling.
		c._energyIncreaseAmp = 33;
		for (int i = 0; i < 3; i++) ShootBase.EventOnGoal(GoalType.CLEAR, shooter);
		Assert.Equal(1, c._player.ScoreFactor);
		Assert.Equal("X1", Play.Text("HUD/EnergyBar/_text"));
		ShootBase.EventOnGoal(GoalType.CLEAR, shooter);
		Assert.Equal(2, c._player.ScoreFactor);
		Assert.True(c._player.EnergyBonus);
		Assert.Equal("X2", Play.Text("HUD/EnergyBar/_text"));
		ShootBase.EventOnGoal(GoalType.CLEAR, shooter);
		// Under X2 a clean goal shows +6, which is twice its 3.
		Assert.Equal("+6 pts!", Play.Text("PlusScore/_scoreText"));
		// a ring goal is 2, a board goal with a +4 bonus is 2 + 4, both doubled
		ShootBase.EventOnGoal(GoalType.NORMAL, shooter);
		Assert.Equal("+4 pts!", Play.Text("PlusScore/_scoreText"));
		HoopCore.share.HideBonus();
		HoopCore.share.SetPercent(new[] { 0, 100, 0, 0, 0 });
		HoopCore.share.ShowBonus();
		ShootBase.EventOnGoal(GoalType.HOOP, shooter);
		Assert.Equal("+12 pts!", Play.Text("PlusScore/_scoreText"));
		Assert.Equal(1, c._player.hoopBonus[1]);

		// Twelve seconds without goals drain the energy to 0, and that ends the doubling.
		Play.Wait(12);
		Assert.Equal(0f, c._player.Energy);
		Assert.Equal(1, c._player.ScoreFactor);
		Assert.False(c._player.EnergyBonus);
		Play.NoErrors();
	}
}
