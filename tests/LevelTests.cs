/*
 * Plays journey levels both through the menu and directly, checking energy spend, coin payout,
 * journey advance and how each target type ends a level. Run takes a controller from Play.Single
 * and turns a string of shot codes into the shooter's shoot, fail and goal events. It then waits
 * and reports which result panel is showing. Profile builds the ARCADE level profiles that Run
 * plays.
 */
using System;
using UnityEngine;
using Xunit;

public class LevelTests
{
	static int Energy { get { return EnergyAssistant.share.EnergyCount; } }

	[Fact]
	public void AJourneyLevelSpendsEnergyPlaysToItsTargetPaysAndOpensTheNext()
	{
		Play.Menu();
		// On a fresh save level 1 is open and level 2 is locked, so tapping level 2 must not open
		// a detail panel.
		Assert.False(Play.Active("Level1/_lockTag"));
		Assert.True(Play.Active("Level2/_lockTag"));
		Play.Tap("Level2", "OnClick");
		Assert.Null(Host.Find("LevelDetail(Clone)"));
		Play.Tap("Level1", "OnClick");
		Assert.Equal("Reach score above <color=#c3ff55>6</color> points in arcade mode", Play.Text("LevelDetail(Clone)/_descText"));
		Play.Tap("LevelDetail(Clone)", "Play");
		// Starting a level spends one energy, taking the count from 10 to 9, and the win below is
		// expected to bring it back to 10.
		Assert.Equal(9, Energy);
		Play.Wait(6);
		Assert.Equal("S1", EngineHost.ActiveScene);
		Assert.Equal("Stage 1", Play.Text("LevelTarget/levelNameText"));

		// Each Play.Shoot is expected to score 3, so the first shot shows 3/6 and the second
		// reaches the target of 6.
		Play.Shoot();
		Assert.Equal("<color=#fadd07>3</color>/6", Play.Text("LevelTarget/levelTargetText"));
		Play.Shoot();
		Assert.True(Play.Active("MissionSucceed"));
		Assert.Equal("+100", Play.Text("MissionSucceed/_rewardText"));
		// A first win on the frontier level pays the level's full reward of 100 and moves the
		// journey on to level 2.
		Assert.Equal(100, Play.Coins);
		Assert.Equal(2, GlobalData.share.GetCurrentJourneyLevel());
		Assert.Equal(10, Energy);
		Assert.True(Level.all[1].Finished);

		Play.Tap("MissionSucceed", "Next");
		Play.Wait(0.1f);
		Assert.Equal("MenuScene", EngineHost.ActiveScene);
		Assert.Equal("Stage 2", Play.Text("LevelDetail(Clone)/_stageText"));
		Assert.True(Play.Active("Level1/_passedTag"));
		Play.NoErrors();
	}

	internal static LevelProfile Profile(LevelTargetType type, int target, int id = 50)
	{
		// bonusCount 100 is the base that the payout checks read back: 100 on a first win and 10
		// on a replay.
		return new LevelProfile { id = id, singleType = SingleType.ARCADE, targetType = type, target = target, bonusCount = 100, limitBall = 5 };
	}

	/// <summary>Plays the goals (G clean, N ring, H board, F miss) and says how the level ended.</summary>
	internal static string Run(LevelProfile level, string shots, Action prepare = null)
	{
		SingleModelController c = Play.Single(level.singleType, level, 0, prepare);
		foreach (char s in shots)
		{
			// A shoot event fires before every code, so a miss is a shot followed by a fail and a
			// goal is a shot followed by a goal.
			ShootBase.EventShoot(c._player.shootor);
			if (s == 'F') ShootBase.EventOnFail(c._player.shootor);
			else
			{
				// 'B' puts all hoop bonus odds on the fourth slot and shows the bonus before a
				// board goal, so that goal collects it. Any letter other than G, N or F is played
				// as a board goal.
				if (s == 'B')
				{
					HoopCore.share.HideBonus();
					HoopCore.share.SetPercent(new[] { 0, 0, 0, 100, 0 });
					HoopCore.share.ShowBonus();
				}
				ShootBase.EventOnGoal(s == 'G' ? GoalType.CLEAR : s == 'N' ? GoalType.NORMAL : GoalType.HOOP, c._player.shootor);
			}
		}
		// The 0.6 s wait lets the end panel appear before it is read. With neither panel showing,
		// the level counts as still playing.
		Play.Wait(0.6f);
		return Play.Active("MissionSucceed") ? "finished" : Play.Active("MissionFailed") ? "failed" : "playing";
	}

	[Fact]
	public void EveryTargetFinishesOrFailsAsItsCheckSays()
	{
		// Each row gives the target type, the target, the shot codes and the expected result. A
		// clean goal counts 3 and a ring goal 2, so GN makes 5: under 6 but exactly 5. A miss
		// breaks a combo, while ring and board goals keep it going (GGFG stays under 3, GNH
		// reaches it). Only consecutive clean goals build a clean combo (GNG fails, NGG succeeds).
		string[] cases =
		{
			"ScoreAtLeast 6 GN playing",
			"ScoreAtLeast 6 GG finished",
			"ScoreExactly 5 GN finished",
			"ScoreExactly 5 GG failed",
			"GoalsAtLeast 2 NH finished",
			"ClearGoalsAtLeast 2 GNH playing",
			"HoopGoals 2 HGH finished",
			"MaxCombos 3 GGFG playing",
			"MaxCombos 3 GNH finished",
			"ClearCombos 2 GNG playing",
			"ClearCombos 2 NGG finished",
			"Bonus_Ball 1 H playing",
			"Bonus_Ball 1 B finished",
			"Bonus 1 B finished",
			"FailedShots 2 GF playing",
			"FailedShots 2 FGF failed",
		};
		foreach (string row in cases)
		{
			string[] p = row.Split(' ');
			LevelTargetType type = (LevelTargetType)System.Enum.Parse(typeof(LevelTargetType), p[0]);
			// The row is rebuilt with the actual result, so a failing assert shows exactly which
			// row differed.
			Assert.Equal(row, p[0] + " " + p[1] + " " + p[2] + " " + Run(Profile(type, int.Parse(p[1])), p[2]));
		}
		Play.NoErrors();
	}

	[Fact]
	public void AReplayPaysATenthAndOnlyTheFrontierLevelAdvancesTheJourney()
	{
		// id 1 with Finished set and the journey already at 3 makes this a replay behind the
		// frontier.
		LevelProfile level = Profile(LevelTargetType.GoalsAtLeast, 1, 1);
		Assert.Equal("finished", Run(level, "G", () =>
		{
			level.Finished = true;
			GlobalData.share.SetCurrentJourneyLevel(3);
		}));
		// The replay pays a tenth of the 100 bonus, and the journey stays at 3.
		Assert.Equal(10, Play.Coins);
		Assert.Equal(3, GlobalData.share.GetCurrentJourneyLevel());
		// the stage's energy is spent and not refunded
		Assert.Equal(9, Energy);
		Assert.Equal("+10", Play.Text("MissionSucceed/_rewardText"));
	}

	[Fact]
	public void NoEnergyStartsNothingAndAFailedLevelOffersRetry()
	{
		Play.Menu();
		// Removing 10 energy leaves none, so Play must keep the game in the menu.
		EnergyAssistant.share.AddEnergy(-10);
		Play.Tap("Level1", "OnClick");
		Play.Tap("LevelDetail(Clone)", "Play");
		Play.Wait(2);
		Assert.Equal("MenuScene", EngineHost.ActiveScene);

		SingleModelController c = Play.Single(SingleType.ARCADE, Level.all[1]);
		// One fail plus four more uses up all five balls. The game-over tap then shows the failed
		// panel, which still displays the 100 reward.
		ShootBase.EventOnFail(c._player.shootor);
		for (int i = 0; i < 4; i++) ShootBase.EventOnFail(c._player.shootor);
		Play.Wait(1.1f);
		Play.Tap("Arcade", "GameOver");
		Assert.True(Play.Active("MissionFailed"));
		Assert.Equal("100", Play.Text("MissionFailed/_rewardText"));
		Play.Tap("MissionFailed", "Retry");
		Assert.Equal("Stage 1", Play.Text("LevelDetail(Clone)/_stageText"));
		// Retry opens the level detail panel under the menu's Canvas.
		Assert.Equal("Canvas", Host.Find("LevelDetail(Clone)").transform.parent.name);
		Play.Tap("LevelDetail(Clone)", "Close");
		Assert.Equal("MenuScene", EngineHost.ActiveScene);
		Play.NoErrors();
	}

	[Fact]
	public void DescriptionsNameTheTargetAndTheMode()
	{
		LevelProfile level = new LevelProfile { targetType = LevelTargetType.ScoreAtLeast, target = 50, singleType = SingleType.ARCADE };
		Assert.Equal("Reach score above <color=#c3ff55>50</color> points in arcade mode", level.Describe());
		Assert.Equal("Score at least", level.Desc());
		level.targetType = LevelTargetType.FailedShots;
		// Without a mode the suffix is dropped and Desc gives an empty string for FailedShots. A
		// task whose target type is None keeps only the mode suffix.
		level.singleType = SingleType.NONE;
		Assert.Equal("Failed shoot not more than <color=#c3ff55>50</color> times", level.Describe());
		Assert.Equal("", level.Desc());

		TaskProfile task = new TaskProfile { targetType = TaskTargetType.Bonus_6P, target = 2, singleType = SingleType.THREE_POINT };
		Assert.Equal("Collect +6P bonus <color=#c3ff55>2</color> times in 3 point mode", task.Describe());
		task.targetType = TaskTargetType.None;
		Assert.Equal(" in 3 point mode", task.Describe());
	}
}
