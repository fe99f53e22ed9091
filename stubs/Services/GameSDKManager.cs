// Stand-in for the SDK services (ads, billing, analytics, leaderboards, social, banner,
// interstitial, "more games"), which can't be had here. Analytics and social calls log one line
// each. A video is always ready and plays to its end at once. Billing answers unpaid and credits
// nothing; only a test's own call may set it paid.
using System;
using System.Collections;
using UnityEngine;

public class GameSDKManager : MonoBehaviour
{
	public static GameSDKManager share;

	/// <summary>Friends' scores (FacebookUserInfo); empty unless a test fills it.</summary>
	internal ArrayList _friendsScores = new ArrayList();

	/// <summary>Set by tests only.</summary>
	internal bool _videoUnavailable;

	/// <summary>Set by tests only: billing then credits the pack.</summary>
	internal bool _billingPaid;

	private void Awake()
	{
		share = this;
	}

	private void Log(string line)
	{
		Debug.Log("sdk: " + line);
	}

	public bool HasVideo()
	{
		return !_videoUnavailable;
	}

	/// <summary>Polled every frame by some screens: nothing to load here.</summary>
	public void CheckHasVideo()
	{
	}

	public void ShowVideo(Action onDone)
	{
		Log("ShowVideo");
		if (HasVideo() && onDone != null)
		{
			onDone();
		}
	}

	/// <summary>
	/// Unpaid: nothing is credited. When a test has set it paid, the pack named by id credits its
	/// nowCount of its money type and the shop plays its recharge.
	/// </summary>
	public void DoBilling(string id)
	{
		Log("DoBilling " + id + (_billingPaid ? " paid" : " unpaid"));
		if (!_billingPaid)
		{
			return;
		}
		foreach (PurchaseProfile profile in Purchase.all.Values)
		{
			if (profile.purchaseID == id)
			{
				GlobalData.share.AddUserMoney(profile.type, profile.nowCount);
				if (ShopPanel.share != null)
				{
					ShopPanel.share.RechargeEvent(profile.type);
				}
				return;
			}
		}
	}

	public void ExitGame()
	{
		Log("ExitGame");
		Application.Quit();
	}

	public void ShowBanner(bool show) { Log("ShowBanner " + show); }

	public void ShowMore() { Log("ShowMore"); }

	public void ShowPauseInterstitial(int place) { Log("ShowPauseInterstitial " + place); }

	public void UmengOnEventValue(string eventId, string key, string value, int count) { Log("UmengOnEventValue " + eventId + " " + key + " " + value + " " + count); }

	public void UmengStartLv(string level) { Log("UmengStartLv " + level); }

	public void UmengFinishLv(string level) { Log("UmengFinishLv " + level); }

	public void UmengFailLv(string level, string reason) { Log("UmengFailLv " + level); }

	public void UmengBuy(string item, int amount, int price) { Log("UmengBuy " + item + " " + amount + " " + price); }

	public void GoogleLB() { Log("GoogleLB"); }

	public void GoogleLike() { Log("GoogleLike"); }

	public void GoogleShare() { Log("GoogleShare"); }

	public void googleUploadLB(int score, int board) { Log("googleUploadLB " + score + " " + board); }

	public void FacebookLike() { Log("FacebookLike"); }

	public void FacebookShare() { Log("FacebookShare"); }

	public void FacebookGetFriendsScore() { Log("FacebookGetFriendsScore"); }

	public ArrayList GetFacebookRankList()
	{
		return new ArrayList(_friendsScores);
	}
}
