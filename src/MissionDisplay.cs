/*
 * Shows the mission card before a level. On enable it shows the current level's description and
 * reward and pauses the game. Play hides the card, then resumes and starts the single-mode game.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionDisplay : MonoBehaviour
{
	public Text _descText;

	/// <summary>
	/// 获得的奖励数量
	/// </summary>
	public Text _rewardText;

	/// <summary>
	/// 获得的奖励资源
	/// </summary>
	public Image _rewardImage;

	public Sprite[] _rewardSprite;


	private void OnEnable()
	{
		LevelProfile level = GameManager.share.currentLevel;
		// With no current level, the texts keep their old values and the game is not paused.
		if (level == null)
		{
			return;
		}

		GameSoundController.share.PlayJump(0);
		_descText.text = level.Describe();
		_rewardText.text = level.bonusCount.ToString();
		// A cash bonus uses sprite 0, and any other bonus type uses sprite 1.
		_rewardImage.sprite = level.bonusType == LevelBonusType.Cash
			? _rewardSprite[0]
			: _rewardSprite[1];

		// lock the game
		GameController.share.Pause();
	}

	public void Play()
	{
		gameObject.SetActive(false);
		// The cast assumes the single-mode controller is active.
		var gc = (SingleModelController)GameController.share;
		gc.Resume();
		gc.PlayImmediate();
	}
}
