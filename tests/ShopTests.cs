/*
 * Drives the shop from the menu's money bar as a player would, and checks coins, cash, balls and
 * energy after each tap. Money packs go through the billing flag on GameSDKManager.share, and
 * while that flag is unset a Buy adds nothing. Balls and energy cost money. When the player is
 * short, the shop opens the cash panel instead of buying.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class ShopTests
{
	[Fact]
	public void ShopPanelsSellMoneyThroughBillingAndBallsAndEnergyForMoney()
	{
		Play.Menu();
		Play.Tap("MoneyBar", "AddCoin");
		Assert.True(Play.Active("Shop/Panel_Gold"));
		// The gold panel lists two packs, and the first one shows 1,200 with a group separator.
		Assert.Equal(2, Play.Count("PurchaseItem(Clone)"));
		Assert.Equal("1,200", Play.Text("PurchaseItem(Clone)/_nowCountText"));
		Play.Tap("PurchaseItem(Clone)", "Buy");
		Assert.Equal(0, Play.Coins);

		GameSDKManager.share._billingPaid = true;
		Play.Tap("PurchaseItem(Clone)", "Buy");
		Assert.Equal(1200, Play.Coins);
		Assert.True(Play.Count("CoinFx(Clone)") > 0);
		Play.Tap("Shop", "Return");
		Assert.False(Play.Active("Shop"));

		Play.Tap("MoneyBar", "AddCash");
		Assert.True(Play.Active("Shop/Panel_Cash"));
		Play.Tap("PurchaseItem(Clone)", "Buy");
		Assert.Equal(12, Play.Cash);

		// Opening panel 0 and then panel 3 shows the ball list, whose first item is Fire. Two Buy
		// taps take 500 of the 1200 coins and mark Ball.all[2] as bought.
		Play.Tap("Shop", "OpenPanel", "0");
		Play.Tap("Shop", "OpenPanel", "3");
		Assert.Equal("Fire", Play.Text("BallItem(Clone)/_itemName"));
		Play.Tap("BallItem(Clone)", "Buy");
		Play.Tap("BallItem(Clone)", "Buy");
		Assert.Equal(700, Play.Coins);
		Assert.True(Ball.all[2].IsBuy);
		// After 1.1 s the bought ball has left the list of balls for sale.
		Play.Wait(1.1f);
		Assert.Null(Host.Find("BallItem(Clone)"));

		// The owned filter shows two balls, and putting the second one in use makes UsingBall 2.
		Play.Tap("Panel_Ball", "OwnedClick", "true");
		Assert.Equal(2, Play.Count("BallItem(Clone)"));
		Play.Tap("BallItem(Clone)#2", "Use");
		Assert.Equal(2, GlobalData.share.UsingBall);

		// The premium ball costs more than the 12 cash held, so Buy opens the cash panel and
		// leaves both the cash and the ball as they were.
		Play.Tap("Panel_Ball", "PremiumClick", "true");
		Play.Tap("BallItem(Clone)", "Buy");
		Assert.True(Play.Active("Shop/Panel_Cash"));
		Assert.False(Ball.all[3].IsBuy);
		Assert.Equal(12, Play.Cash);
		// Return goes back one level at a time: first to the main panel, then out of the shop.
		Play.Tap("Shop", "Return");
		Assert.True(Play.Active("Shop/Panel_Main"));
		Play.Tap("Shop", "Return");
		Assert.False(Play.Active("Shop"));

		Play.Tap("MoneyBar", "AddEnergy");
		// An energy item costs 200 coins for 5 energy, taking coins from 700 to 500 and energy
		// from 10 to 15.
		Play.Tap("EnergyItem(Clone)", "Buy");
		Assert.Equal(500, Play.Coins);
		Assert.Equal(15, EnergyAssistant.share.EnergyCount);
		Play.NoErrors();
	}

	[Fact]
	public void ShortMoneyForEnergyOpensTheCashShop()
	{
		// A fresh menu has no coins, so buying energy opens the cash shop and energy stays at 10.
		Play.Menu();
		Play.Tap("MoneyBar", "AddEnergy");
		Play.Tap("EnergyItem(Clone)", "Buy");
		Assert.True(Play.Active("Shop/Panel_Cash"));
		Assert.Equal(10, EnergyAssistant.share.EnergyCount);
	}

	[Fact]
	public void EnergyIsSpentRefillsOnePerCooldownAndShowsItsCountDown()
	{
		Play.Menu();
		EnergyAssistant energy = EnergyAssistant.share;
		// Spending one energy starts the cooldown, and the bar shows 9/10 with a countdown of 5 or
		// 6 minutes.
		energy.AddEnergy(-1);
		Play.Wait(0.1f);
		Assert.Equal(9, energy.EnergyCount);
		Assert.True(energy.IsInCD());
		Assert.Equal("9/10", Play.Text("MoneyBar/_energyText"));
		Assert.Matches("^0[56]:[0-5][0-9]$", Play.Text("MoneyBar/_energyCDText"));

		// Moving the stored end time shows that the count is worked out from it. An end 400 s away
		// gives 8, and an end already past refills to 10 and hides the countdown.
		PlayerPrefs.SetString("Energy_CDEnd", DateTime.Now.AddSeconds(400).ToString(CultureInfo.InvariantCulture));
		Play.Wait(0.1f);
		Assert.Equal(8, energy.EnergyCount);
		Assert.Matches("^06:(39|40)$", energy.GetTimeStr());
		PlayerPrefs.SetString("Energy_CDEnd", DateTime.Now.AddSeconds(-5).ToString(CultureInfo.InvariantCulture));
		Play.Wait(0.1f);
		Assert.Equal(10, energy.EnergyCount);
		Assert.False(Play.Active("MoneyBar/_energyCDText"));

		// Spending more than is held floors the count at 0, and the time left grows past 24 times
		// 360 s.
		energy.AddEnergy(-25);
		Assert.Equal(0, energy.EnergyCount);
		Assert.True(energy.GetTimeSpanTotalSeconds() > 24 * 360);

		// an end time stored before the device language changed is still read
		Play.InCulture("de-DE", () => energy.AddEnergy(-1));
		Play.InCulture("en-US", () =>
		{
			Play.Wait(0.1f);
			Assert.True(energy.GetTimeSpanTotalSeconds() > 25 * 360);
		});
		Play.NoErrors();
	}
}
