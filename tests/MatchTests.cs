/*
 * Covers classic matches and the championship bracket. Classic checks enter from the menu with
 * coins added, pay the court fee and play against a computer shooter. MatchWithAnIdleComputer
 * pushes the computer's shot delay far out so that only the test scores. Championship checks
 * either drive the panel flow or build a bracket with Bracket, fix each round's scores with Settle
 * and advance rounds with DoGroup, reading status, promotion and payouts.
 */
using UnityEngine;
using Xunit;

public class MatchTests
{
	static ClassicModelController StartClassic(int coins)
	{
		Play.Menu();
		GlobalData.share.AddUserMoney(MoneyType.Coin, coins);
		Play.Tap("MenuManager", "OpenPanel", "ClassicSelect");
		// With enough coins, tapping the first court opens the match panel; otherwise it opens the
		// gold shop.
		Play.Tap("ClassicPage(Clone)");
		return null;
	}

	/// <summary>A classic match started from the menu, its computer holding its shots.</summary>
	static ClassicModelController MatchWithAnIdleComputer()
	{
		StartClassic(100);
		// 5.2 s covers the 3 s search and the 2 s scene load that the first classic check times,
		// so the match scene is up.
		Play.Wait(5.2f);
		ClassicModelController c = (ClassicModelController)GameController.share;
		((ShootAI)c._competitor.shootor)._shootDelayTime = 1000;
		return c;
	}

	[Fact]
	public void AClassicCourtTakesItsFeeAndTheMatchAgainstTheComputerEndsOnTheOverPanel()
	{
		Play.Menu();
		GlobalData.share.AddUserMoney(MoneyType.Coin, 100);
		Play.Tap("MenuManager", "OpenPanel", "ClassicSelect");
		Transform pages = Host.Find("PageView").transform;
		Host.Drag(500, 500, 400, 500);
		Play.Wait(0.4f);
		// A 100 px left drag moves the page view one 640-wide page to -640. A 200 px right drag
		// returns it to 0, and a 40 px drag is too short to turn a page.
		Assert.Equal(-640f, pages.localPosition.x);
		Host.Drag(300, 500, 500, 500);
		Play.Wait(0.4f);
		Assert.Equal(0f, pages.localPosition.x);
		Host.Drag(500, 500, 460, 500);
		Play.Wait(0.4f);
		Assert.Equal(0f, pages.localPosition.x);
		Play.Tap("ClassicPage(Clone)");
		Assert.Equal("50", Play.Text("Classic_Match/_feeText"));
		Assert.Equal("100", Play.Text("Classic_Match/_prizeText"));
		Play.Wait(3.1f);
		// The fee of 50 leaves 50 of the 100 coins once the search has run.
		Assert.Equal(50, Play.Coins);
		Play.Wait(2);
		Assert.Equal("S1", EngineHost.ActiveScene);
		ClassicModelController c = (ClassicModelController)GameController.share;
		Assert.True(c._competitor.shootor is ShootAI);
		// Allows up to 120 s of match for the score panel. The computer, scoring alone, must end
		// above zero and win, and the loss pays the player nothing.
		for (int i = 0; i < 120 && !Play.Active("ScorePanel"); i++) Play.Wait(1);
		Assert.True(c._competitor.Score > 0);
		Assert.Equal(c._competitor.Score.ToString(), Play.Text("ScorePanel/_competitorScoreText"));
		Play.Wait(2.1f);
		Assert.True(Play.Active("ClassicOver"));
		Assert.False(c.IsPlayerWin);
		Assert.Equal(50, Play.Coins);
		Play.Tap("ClassicOver", "Replay");
		Play.Wait(0.1f);
		Assert.True(Play.Active("Canvas/ClassicSelect"));
		Play.NoErrors();
	}

	[Fact]
	public void ATieGoesToTenSecondsOfOvertimeAndTheWinnerTakesThePrize()
	{
		ClassicModelController c = MatchWithAnIdleComputer();
		// With no one scoring, regular time ends tied at 0, and this wait lands in overtime with
		// 10 seconds showing.
		Play.Wait(32.8f);
		Assert.Equal("10", Play.Text("MatchHUD/Time"));
		ShootBase.EventOnGoal(GoalType.CLEAR, c._player.shootor);
		Play.Wait(12);
		Assert.True(c.IsPlayerWin);
		// One clean goal in overtime wins: the 100 prize on top of the 50 left after the fee gives
		// 150.
		Assert.Equal(150, Play.Coins);
		Play.Wait(3);
		Assert.True(Play.Active("ClassicOver"));
		Play.NoErrors();
	}

	[Fact]
	public void AMatchHoopBonusIsAScoreTierThatTheNextBoardGoalTakes()
	{
		ClassicModelController c = MatchWithAnIdleComputer();
		// Fires at most 20 shots, stopping as soon as the hoop bonus appears.
		for (int i = 0; i < 20 && !HoopCore.share.IsBonusShow; i++) ShootBase.EventShoot(c._player.shootor);
		Assert.Equal(HoopBonusType.SCORE, HoopCore.share.BonusType);
		int bonus = HoopCore.share.BonusValue;
		Assert.Contains(bonus, new[] { 2, 4, 6 });
		ShootBase.EventOnGoal(GoalType.HOOP, c._player.shootor);
		// The board goal scores its own 2 plus the score tier of 2, 4 or 6, and using the bonus
		// hides it.
		Assert.Equal(2 + bonus, c._player.Score);
		Assert.False(HoopCore.share.IsBonusShow);
		// a bonus of another kind leaves the board goal its 2
		HoopCore.share.SetPercent(new[] { 0, 0, 0, 100, 0 });
		HoopCore.share.ShowBonus();
		ShootBase.EventOnGoal(GoalType.HOOP, c._player.shootor);
		Assert.Equal(4 + bonus, c._player.Score);
		Play.NoErrors();
	}

	[Fact]
	public void TooFewCoinsForTheCourtOpenTheGoldShop()
	{
		StartClassic(10);
		// With 10 coins against a fee of 50, the match panel never opens.
		Assert.False(Play.Active("Classic_Match"));
		Assert.True(Play.Active("Shop/Panel_Gold"));
		// the shop hides itself on Return, and the next tap opens it again
		Play.Tap("Shop", "Return");
		Assert.False(Play.Active("Shop"));
		Play.Tap("ClassicPage(Clone)");
		Assert.True(Play.Active("Shop/Panel_Gold"));
	}

	[Fact]
	public void AChampionshipSearchTakesItsFeeDrawsEightPlayersAndStartsTheFirstSet()
	{
		Play.Menu();
		GlobalData.share.AddUserMoney(MoneyType.Coin, 500);
		Play.Tap("MenuManager", "OpenPanel", "Championship");
		Play.Wait(3.5f);
		// Entering the championship takes a fee of 100, leaving 400 of the 500.
		Assert.Equal(400, Play.Coins);
		string names = "";
		for (int i = 1; i <= 4; i++) names += Play.Text("Quarter" + i + "/_names[0]") + "," + Play.Text("Quarter" + i + "/_names[1]") + ",";
		Assert.Contains("New Player,", names);
		// Eight names, each followed by a comma, split into nine parts, the last one empty.
		Assert.Equal(9, names.Split(',').Length);
		Assert.Equal("Semi-Final I will begin!", Play.Text("TextDialog(Clone)/_tipsText"));
		Play.Wait(3.5f);
		Play.Wait(2);
		Assert.Equal("S1", EngineHost.ActiveScene);
		Assert.Equal("SET 1", Play.Text("RoundPanel/Round"));
		Assert.Equal(CSMatchCore.share.Competitor.name, Play.Text("MatchHUD/CompetitorName"));
		Play.Tap("TournamentController(Clone)", "Play");
		Play.Wait(5);
		// Five seconds after the Play tap, the match clock is expected to show 18.
		Assert.Equal("18", Play.Text("MatchHUD/Time"));
		Play.NoErrors();
	}

	/// <summary>Settles a round: the player wins or loses, the other groups go to player1 but one tie.</summary>
	static void Settle(System.Collections.Generic.List<CSMatchGroup> groups, bool playerWins)
	{
		// Every group defaults to 2-0 for player1. The player's group is then rewritten 2-1 so the
		// player lands on the winning or losing side as asked. For example, with the player as
		// player2 and playerWins true, first is false, so the score becomes 1-2.
		PlayerInfo me = CSMatchCore.share.Player;
		foreach (CSMatchGroup g in groups)
		{
			g.score1 = 2;
			g.score2 = 0;
			if (g.player1 == me || g.player2 == me)
			{
				bool first = g.player1 == me;
				g.score1 = first == playerWins ? 2 : 1;
				g.score2 = first == playerWins ? 1 : 2;
			}
		}
	}

	static CSMatchCore Bracket()
	{
		Play.Menu();
		// Adding the core and running one frame gives a fresh bracket in the quarterfinal.
		GlobalData.share.AddCSMatchCore();
		EngineHost.Frame();
		return CSMatchCore.share;
	}

	[Fact]
	public void TheBracketMovesWinnersOnATieGoesToPlayerTwoAndTheFinalIsJudgedFromThePlayersSide()
	{
		CSMatchCore core = Bracket();
		Assert.Equal(CSStatus.QUARTERFINAL, core.Status);
		Assert.Equal(4, core.QuarterfinalGroups.Count);
		System.Collections.Generic.HashSet<PlayerInfo> all = new System.Collections.Generic.HashSet<PlayerInfo>();
		foreach (CSMatchGroup g in core.QuarterfinalGroups) { all.Add(g.player1); all.Add(g.player2); }
		Assert.Equal(8, all.Count);
		Assert.Contains(core.Player, all);

		Settle(core.QuarterfinalGroups, true);
		CSMatchGroup tie = core.QuarterfinalGroups.Find(g => g != core.MyselfGroup());
		// A 1-1 quarterfinal must send player2 on, and the loop below checks this because its
		// winner rule also picks player2 on equal scores.
		tie.score1 = tie.score2 = 1;
		core.DoGroup();
		Assert.Equal(CSStatus.SEMIFINAL, core.Status);
		Assert.True(core.Promoted);
		foreach (CSMatchGroup g in core.QuarterfinalGroups)
		{
			PlayerInfo winner = g.score1 > g.score2 ? g.player1 : g.player2;
			Assert.Contains(core.SemifinalGroups, s => s.player1 == winner || s.player2 == winner);
		}
		Settle(core.SemifinalGroups, true);
		core.DoGroup();
		Assert.Equal(CSStatus.FINAL, core.Status);
		// The player is moved into the player2 slot and the score set to 1-2. The final is
		// therefore won only when it is judged from the player's side, not by slot.
		CSMatchGroup final = core.FinalGroups[0];
		if (final.player1 == core.Player)
		{
			final.player1 = final.player2;
			final.player2 = core.Player;
		}
		final.score1 = 1;
		final.score2 = 2;
		core.DoGroup();
		Assert.Equal(CSStatus.END, core.Status);
		Assert.True(core.ChallengeSuccess);
		Assert.False(core.Promoted);
	}

	[Fact]
	public void TheChampionGetsFourTimesTheFeeTheRunnerUpTheFeeBackAndALoserNothing()
	{
		foreach (string result in new[] { "won", "runner up", "lost" })
		{
			CSMatchCore core = Bracket();
			// A loser drops out in the quarterfinal, so only the other two results play on through
			// the semifinal and final.
			Settle(core.QuarterfinalGroups, result != "lost");
			core.DoGroup();
			if (result != "lost")
			{
				Settle(core.SemifinalGroups, true);
				core.DoGroup();
				Settle(core.FinalGroups, result == "won");
				core.DoGroup();
			}
			Play.Tap("MenuManager", "OpenPanel", "Championship");
			Assert.True(Play.Active("CSBracket"));
			Assert.True(Play.Active("CSBracket/_returnButton"));
			// The champion gets four times the 100 fee, the runner up gets the 100 back, and a
			// loser gets 0.
			int coins = result == "won" ? 400 : result == "runner up" ? 100 : 0;
			Assert.Equal(coins, Play.Coins);
			// showing the bracket again pays nothing more
			Play.Tap("MenuManager", "OpenPanel", "Missions");
			Play.Tap("MenuManager", "OpenPanel", "Championship");
			Assert.Equal(coins, Play.Coins);
			string text = Play.Text("TextDialog(Clone)/_tipsText");
			Assert.Contains(result == "won" ? "won the tourament" : result == "runner up" ? "runner up" : "You lose", text);
			Play.Tap("CSBracket", "ReturnBtonCallback");
			Play.Wait(0.1f);
			// Returning from the bracket destroys the core, and Unity's destroyed-object
			// comparison makes share read as false.
			Assert.False(CSMatchCore.share);
		}
		Play.NoErrors();
	}
}
