/*
 * Checks menu features kept in PlayerPrefs: video reward counts, their daily reset and cooldown,
 * pause and the mission overlay in a level, music and sound switches, rating and friend ranking,
 * and loading progress. The callback passed to Play.Boot seeds prefs before start-up, so each case
 * begins from a chosen saved state. Play.InCulture runs steps under a given device culture to show
 * that saved dates survive a language change.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void TheRewardCenterShowsWhileAVideoIsReadyAndTodaysRewardsRemainAndCountsResetDaily()
	{
		Play.Menu();
		Assert.True(Play.Active("Canvas/RewardCenter"));
		Assert.True(Play.Active("Reward/RewardEntry"));
		// Marking the video unavailable must hide the entry within 0.1 s.
		GameSDKManager.share._videoUnavailable = true;
		Play.Wait(0.1f);
		Assert.False(Play.Active("Reward/RewardEntry"));
		GameSDKManager.share._videoUnavailable = false;
		// With both counts at 3 for the day, the reward center is hidden on the next menu load.
		RewardCore.share.CoinVideoTimes = 3;
		RewardCore.share.CashVideoTimes = 3;
		GameSceneManager.share.GotoMainMenuScene();
		Play.Wait(0.1f);
		Assert.False(Play.Active("Canvas/RewardCenter"));

		Play.Boot(() =>
		{
			PlayerPrefs.SetInt("CoinVideoTimes", 3);
			// A Video_Tomorrow date already past resets the day's count to 0 and stores the next
			// midnight. A date still ahead leaves the count at 3.
			PlayerPrefs.SetString("Video_Tomorrow", DateTime.Today.AddDays(-1).ToString(CultureInfo.InvariantCulture));
		});
		Assert.Equal(0, PlayerPrefs.GetInt("CoinVideoTimes"));
		Assert.Equal(DateTime.Today.AddDays(1), Convert.ToDateTime(PlayerPrefs.GetString("Video_Tomorrow"), CultureInfo.InvariantCulture));

		Play.Boot(() =>
		{
			PlayerPrefs.SetInt("CoinVideoTimes", 3);
			PlayerPrefs.SetString("Video_Tomorrow", DateTime.Today.AddDays(1).ToString(CultureInfo.InvariantCulture));
		});
		Assert.Equal(3, PlayerPrefs.GetInt("CoinVideoTimes"));

		// the stored date is still read after the device language changes
		string tomorrow = null;
		// The date is written under a German-culture start and stored back before an
		// English-culture start. The count of 3 surviving means the date was still read as a
		// future day.
		Play.InCulture("de-DE", () =>
		{
			Play.Boot();
			tomorrow = PlayerPrefs.GetString("Video_Tomorrow");
		});
		Play.InCulture("en-US", () => Play.Boot(() =>
		{
			PlayerPrefs.SetInt("CoinVideoTimes", 3);
			PlayerPrefs.SetString("Video_Tomorrow", tomorrow);
		}));
		Assert.Equal(3, PlayerPrefs.GetInt("CoinVideoTimes"));
		Play.NoErrors();
	}

	[Fact]
	public void AVideoRewardPaysOnceACooldownUntilTodaysCountsAreReached()
	{
		Play.Menu();
		GameSDKManager.share._videoUnavailable = true;
		// An unavailable video pays nothing.
		Play.Tap("RewardCenter", "CoinVideo");
		Assert.Equal(0, Play.Coins);
		GameSDKManager.share._videoUnavailable = false;

		Play.Tap("RewardCenter", "CoinVideo");
		Assert.Equal(100, Play.Coins);
		Assert.Equal(1, PlayerPrefs.GetInt("CoinVideoTimes"));
		// A coin video pays 100 and starts a five-minute cooldown that reads 04:59 right away. A
		// second coin tap during the cooldown pays nothing, while the cash video is separate and
		// pays 2.
		Assert.Equal("04:59", Play.Text("RewardCenter/CoinCDText"));
		Play.Tap("RewardCenter", "CoinVideo");
		Assert.Equal(100, Play.Coins);
		Play.Tap("RewardCenter", "CashVideo");
		Assert.Equal(2, Play.Cash);

		// Each pass waits out the 300 s cooldown and claims one more of each reward. Three coin
		// videos make 300 and three cash videos make 6, which reaches the day's count and hides
		// the entry.
		for (int i = 0; i < 2; i++)
		{
			Play.Wait(300);
			Assert.Equal("", Play.Text("RewardCenter/CoinCDText"));
			Assert.True(Play.Active("Reward/RewardEntry"));
			Play.Tap("RewardCenter", "CoinVideo");
			Play.Tap("RewardCenter", "CashVideo");
		}
		Assert.Equal(300, Play.Coins);
		Assert.Equal(6, Play.Cash);
		Assert.False(Play.Active("Reward/RewardEntry"));
		// today's counts are reached: past the cooldown nothing more is paid
		Play.Wait(300);
		Play.Tap("RewardCenter", "CoinVideo");
		Assert.Equal(300, Play.Coins);

		// a cooldown started before the device language changed is kept over a restart
		string start = null;
		// The cooldown start is read from CoinCD after a German-culture claim and written back
		// before an English-culture boot. The start button is then tapped so the reward center can
		// be read; a text beginning 04: means the remaining time was kept, not reset.
		Play.InCulture("de-DE", () =>
		{
			Play.Menu();
			Play.Tap("RewardCenter", "CoinVideo");
			start = PlayerPrefs.GetString("CoinCD");
		});
		Play.InCulture("en-US", () =>
		{
			Play.Boot(() =>
			{
				PlayerPrefs.SetInt("New_Guide", 0);
				PlayerPrefs.SetString("CoinCD", start);
			});
			Play.Tap("Start", "PlayBtnCallback");
			Play.Wait(0.1f);
		});
		Assert.StartsWith("04:", Play.Text("RewardCenter/CoinCDText"));
		Play.NoErrors();
	}

	[Fact]
	public void PauseStopsShootingUntilResumedQuitLeavesAndTheMissionDisplayHoldsTheGame()
	{
		Play.Menu();
		Play.Tap("Level1", "OnClick");
		Play.Tap("LevelDetail(Clone)", "Play");
		Play.Wait(6);
		SingleModelController c = (SingleModelController)GameController.share;
		Play.Tap("SingleMenuManager", "OpenSubPanel", "PauseMenu");
		// Opening the pause panel pauses the controller, so a shot while paused leaves 5 balls and
		// a score of 0.
		Assert.True(c.IsPause);
		Play.Shoot();
		Assert.Equal("5", Play.Text("BallPanel/Balls"));
		Assert.Equal("0", Play.Text("HUD/Score"));
		Play.Tap("PauseMenu", "Resume");
		Play.Tap("SingleMenuManager", "CloseCurrentSubPanel");
		Assert.False(c.IsPause);
		Play.Shoot();
		// After Resume and closing the sub panel, the same shot scores 3.
		Assert.Equal("3", Play.Text("HUD/Score"));

		Play.Tap("SingleMenuManager", "OpenSubPanel", "MissionDisplay");
		// The mission display stops time with timeScale 0, and its Play button restores 1.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(Level.all[1].Describe(), Play.Text("MissionDisplay/_descText"));
		Play.Tap("MissionDisplay", "Play");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Play.Active("MissionDisplay"));

		Play.Tap("SingleMenuManager", "OpenSubPanel", "PauseMenu");
		Play.Tap("PauseMenu", "Quit");
		Assert.Equal("MenuScene", EngineHost.ActiveScene);
		Play.NoErrors();
	}

	[Fact]
	public void MusicAndSoundSettingsAreKeptInPlayerPrefs()
	{
		Play.Boot();
		Assert.True(GlobalData.share.IsBMGOn() && GlobalData.share.IsAudioOn());
		Assert.True(GameBMGController.share.GetComponent<AudioSource>().isPlaying);
		// With no saved prefs, music is on and playing and sound is at full volume.
		Assert.Equal(1f, GameSoundController.share.GetComponent<AudioSource>().volume);

		Play.Boot(() =>
		{
			// Saving 0 under Music and Audio turns the music off and the sound volume to 0, and
			// saving 1 turns the music back on.
			PlayerPrefs.SetInt("Music", 0);
			PlayerPrefs.SetInt("Audio", 0);
		});
		Assert.False(GlobalData.share.IsBMGOn());
		Assert.False(GameBMGController.share.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(0f, GameSoundController.share.GetComponent<AudioSource>().volume);
		GlobalData.share.SaveBMGPrefs(1);
		Assert.True(GlobalData.share.IsBMGOn());

		// a fade cut short by the next one ends at the newest level
		GameBMGController.share.PlayInGame();
		Play.Wait(0.3f);
		// PlayOutGame starts 0.3 s into the in-game fade. Two seconds later the volume must be 1.
		GameBMGController.share.PlayOutGame();
		Play.Wait(2);
		Assert.Equal(1f, GameBMGController.share.GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void RatingIsRememberedAndFriendsAreRankedHighestFirst()
	{
		Play.Menu();
		Play.Tap("RateDialog", "SetActive", "true");
		Play.Tap("RateDialog", "RateBtnCallback");
		// Rating is stored as IsRate, and closing the dialog hides it.
		Assert.True(GlobalData.share.IsRate);
		Play.Tap("RateDialog", "CloseBtnCallback");
		Assert.False(Play.Active("RateDialog"));

		foreach (int score in new[] { 30, 90, 50 })
		{
			// Friends added in the order 30, 90, 50 must be listed as 90, 50, 30 with ranks 1 to
			// 3.
			GameSDKManager.share._friendsScores.Add(new FacebookUserInfo { name = "F" + score, score = score, imageSource = "http://example/" + score });
		}
		Play.Tap("FacebookDialog", "SetActive", "true");
		Play.Tap("FacebookDialog", "RankBtnCallback");
		Assert.False(Play.Active("FacebookDialog"));
		List<string> rows = new List<string>();
		foreach (FacebookRankItem item in Host.Find("FacebookRank/Content").GetComponentsInChildren<FacebookRankItem>())
		{
			rows.Add(item._rankText.text + " " + item._nameText.text + " " + item._scoreText.text);
		}
		Assert.Equal(new[] { "1 F90 90", "2 F50 50", "3 F30 30" }, rows);
		// The first row's head sprite must still be the same object after 0.1 s, so it is not
		// replaced on a later frame.
		Sprite head = Play.Get<FacebookRankItem>("RankItem(Clone)")._headImage.sprite;
		Play.Wait(0.1f);
		Assert.Same(head, Play.Get<FacebookRankItem>("RankItem(Clone)")._headImage.sprite);
		Play.NoErrors();
	}

	[Fact]
	public void TheLoadingScreenCountsToOneHundredBeforeTheNextScene()
	{
		Play.Boot();
		Play.Tap("Start", "PlayBtnCallback");
		EngineHost.Frame();
		int last = 0;
		// Each frame the percentage may stay the same or rise by one, never more. It must reach
		// 100 before the tutorial scene loads.
		while (EngineHost.ActiveScene == "LoadingScene")
		{
			int now = int.Parse(Play.Text("Loading/processText").TrimEnd('%'));
			Assert.True(now >= last && now <= last + 1, last + " then " + now);
			last = now;
			EngineHost.Frame();
		}
		Assert.Equal(100, last);
		Assert.Equal("S2", EngineHost.ActiveScene);
	}
}
