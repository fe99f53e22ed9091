using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A stage's target and reward. Play spends one energy and starts the stage's mode. Without a stage
/// (a mission or free play) Play restarts the running mode as it was started and spends nothing.
/// </summary>
public class LevelDetailPanel : MonoBehaviour
{
	public Text _stageText;
	public Text _descText;
	public Text _rewardText;

	private LevelProfile _level;
	private Action _closeListener;

	public void Init(LevelProfile level)
	{
		_level = level;
		if (level == null)
		{
			return;
		}
		_stageText.text = "Stage " + level.id;
		_descText.text = level.Describe();
		_rewardText.text = level.bonusCount.ToString();
	}

	public void AddCloseListener(Action listener)
	{
		_closeListener = listener;
	}

	public void Close()
	{
		GameSoundController.share.PlayButton();
		if (_closeListener != null)
		{
			_closeListener();
		}
		Destroy(gameObject);
	}

	public void Play()
	{
		GameSoundController.share.PlayButton();
		if (_level == null)
		{
			GameSceneManager.share.GotoSingleModel();
			return;
		}
		// Without energy nothing starts.
		if (EnergyAssistant.share.EnergyCount <= 0)
		{
			return;
		}
		EnergyAssistant.share.AddEnergy(-1);

		GameManager.share.currentLevel = _level;
		GameManager.share.currentTask = null;
		GameManager.share.singleModeType = _level.singleType;
		// As for missions, the mode's enum value picks the scene, kept to 1-5.
		GameManager.share.sceneID = Mathf.Clamp((int)_level.singleType, 1, 5);
		GameSceneManager.share.GotoSingleModel();
	}
}
