using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The reward center: a video for coins and a video for cash. Each is held back by its daily count
/// in RewardCore, its cooldown, or no video being ready; while a cooldown runs its text shows the
/// time left.
/// </summary>
public class RewardCenterPanel : MonoBehaviour
{
	public int _coinReward;
	public int _cashReward;
	public Text _coinCDText;
	public Text _cashCDText;

	public void CoinVideo()
	{
		RewardCore core = RewardCore.share;
		if (core.CoinVideoTimes >= core.coinVideoMaxTimes || core.coinCD.CheckCD() || !GameSDKManager.share.HasVideo())
		{
			return;
		}
		GameSDKManager.share.ShowVideo(() =>
		{
			core.CoinVideoTimes++;
			GlobalData.share.AddUserMoney(MoneyType.Coin, _coinReward);
			core.coinCD.StartCD();
		});
	}

	public void CashVideo()
	{
		RewardCore core = RewardCore.share;
		if (core.CashVideoTimes >= core.cashVideoMaxTimes || core.cashCD.CheckCD() || !GameSDKManager.share.HasVideo())
		{
			return;
		}
		GameSDKManager.share.ShowVideo(() =>
		{
			core.CashVideoTimes++;
			GlobalData.share.AddUserMoney(MoneyType.Cash, _cashReward);
			core.cashCD.StartCD();
		});
	}

	void Update()
	{
		ShowCD(RewardCore.share.coinCD, _coinCDText);
		ShowCD(RewardCore.share.cashCD, _cashCDText);
	}

	static void ShowCD(CDManager cd, Text text)
	{
		text.text = cd.CheckCD() ? CDManager.TransToDataTime(cd.GetLeftTime()) : string.Empty;
	}
}
