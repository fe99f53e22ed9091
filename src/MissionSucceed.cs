/*
 * Shows the level-complete panel. On enable it shows the controller's level bonus and the level
 * description. On a level id divisible by 5, while the player has not rated, it opens the rate
 * dialog after 0.8 s instead of showing an interstitial. GoMenu and Next both go through
 * GotoLevelScene, passing -1 or the finished level's id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 完成关卡后显示的界面
/// </summary>
public class MissionSucceed : MonoBehaviour
{
	public Text _descText;

	/// <summary>
	/// 通关可获得的资源数量
	/// </summary>
	public Text _rewardText;

	/// <summary>
	/// 通关可获得的资源
	/// </summary>
	public Image _rewardImage;

	public Sprite[] _rewardSprite;

	public GameObject rateDialog;

	private LevelProfile _level;

	void OnEnable()
	{
		var gc = (SingleModelController)GameController.share;
		_level = gc.GetCurrentLevel();
		if (_level == null)
		{
			return;
		}

		var bonus = gc.levelBonus;
		_rewardText.text = "+" + bonus;
		_rewardImage.sprite = _level.bonusType == LevelBonusType.Cash
			? _rewardSprite[0]
			: _rewardSprite[1];
		_rewardImage.SetNativeSize();

		_descText.text = _level.Describe();

		// For example, id 10 with IsRate false opens the rate dialog, while id 11 shows the
		// interstitial. Once IsRate is true, every level shows the interstitial.
		if (!GlobalData.share.IsRate && (_level.id % 5) == 0)
		{
			StartCoroutine(ShowRate());
		}
		else
		{
			GameSDKManager.share.ShowPauseInterstitial(1);
		}
	}

	// 回到主菜单
	public void GoMenu()
	{
		GameSoundController.share.PlayButton();
		GameSceneManager.share.GotoLevelScene(-1, -1);
	}

	// 进入下一关
	public void Next()
	{
		GameSoundController.share.PlayButton();
		if (_level == null)
		{
			return;
		}

		GameSceneManager.share.GotoLevelScene(_level.id, -1);
	}

	IEnumerator ShowRate()
	{
		// WaitForSeconds uses scaled time, so this delay stretches or stops with Time.timeScale.
		yield return new WaitForSeconds(0.8f);
		rateDialog.SetActive(true);
	}
}
