/*
 * Shows the level-failed panel. When enabled it shows an interstitial and reads the current level
 * from the single-mode controller to show the reward still on offer. Home leaves for the main
 * menu. Retry closes this panel through the panel manager and restarts the level. Skip pays coins
 * to grant the current task's bonus and returns to the missions menu.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 关卡失败页面
/// </summary>
public class MissionFailed : MonoBehaviour
{
	public Text _descText;

	/// <summary>
	/// 可获奖励数量
	/// </summary>
	public Text _rewardText;

	/// <summary>
	/// 可获奖励资源
	/// </summary>
	public Image _rewardImage;

	public Sprite[] _rewardSprite;

	public PanelManager _panelManager;

	private Animator _anim;

	private SingleModelController _controller;
	private LevelProfile _level;

	void Awake()
	{
		_anim = gameObject.GetComponent<Animator>();
	}

	void OnEnable()
	{
		GameSDKManager.share.ShowPauseInterstitial(2);
		_controller = (SingleModelController)GameController.share;
		_level = _controller.GetCurrentLevel();
		if (_level == null)
		{
			return;
		}

		// A level already finished offers a tenth of its bonus, with integer division: 250 gives
		// 25, and 5 gives 0.
		var bonus = _level.Finished ? _level.bonusCount / 10 : _level.bonusCount;

		_descText.text = _level.Describe();
		_rewardText.text = bonus.ToString();
		_rewardImage.sprite = _level.bonusType == LevelBonusType.Cash
			? _rewardSprite[0]
			: _rewardSprite[1];
	}

	public void Home()
	{
		GameSoundController.share.PlayButton();
		GameSceneManager.share.GotoMainMenuScene(MenuType.Main);
	}

	public void Skip()
	{
		var task = GameManager.share.currentTask;
		var coin = GlobalData.share.GetUserMoney(MoneyType.Coin);
		// With too few coins the button does nothing.
		if (coin < task.skipCost)
		{
			return;
		}
		// The skip cost is charged as a negative amount before the task is marked and its bonus
		// paid. Bonus types other than cash or coin pay nothing here.
		GlobalData.share.AddUserMoney(MoneyType.Coin, -task.skipCost);
		task.GetBonus = true;
		if (task.bonusType == TaskBonusType.Cash)
		{
			GlobalData.share.AddUserMoney(MoneyType.Cash, task.bonusCount);
		}
		else if (task.bonusType == TaskBonusType.Coin)
		{
			GlobalData.share.AddUserMoney(MoneyType.Coin, task.bonusCount);
		}
		GameSceneManager.share.GotoMainMenuScene(MenuType.Missions);
	}

	public void Retry()
	{
		GameSoundController.share.PlayButton();
		// Closes its own Animator as a sub panel, so the close animation plays before the object
		// is disabled.
		_panelManager.CloseSubPanel(_anim);
		_controller.Retry(2);
	}
}
