/*
 * SetLevel picks the stage's state from GlobalData and Level.all and shows the matching tag. It
 * must run before OnClick, which drops clicks on locked stages or when no listener is set.
 * Otherwise OnClick plays the button sound and hands the id to the one listener AddClickListener
 * last set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One journey stage: locked past the journey level, passed once finished, otherwise open.
/// </summary>
public class LevelButton : MonoBehaviour
{
	public Text _levelText;
	public GameObject _lockTag;
	public GameObject _passedTag;

	private int _levelId;
	private LevelStatus _status;
	private Action<int> _clickListener;

	public void SetLevel(int id)
	{
		_levelId = id;
		_levelText.text = id.ToString();
		// With journey level 3, ids up to 3 can be played and id 4 is locked.
		if (id > GlobalData.share.GetCurrentJourneyLevel())
		{
			_status = LevelStatus.LOCK;
		}
		else if (Level.all[id].Finished)
		{
			_status = LevelStatus.PASSED;
		}
		else
		{
			_status = LevelStatus.UNLOCK;
		}
		_lockTag.SetActive(_status == LevelStatus.LOCK);
		_passedTag.SetActive(_status == LevelStatus.PASSED);
	}

	public void AddClickListener(Action<int> listener)
	{
		_clickListener = listener;
	}

	public void OnClick()
	{
		if (_status == LevelStatus.LOCK || _clickListener == null)
		{
			return;
		}
		GameSoundController.share.PlayButton();
		_clickListener(_levelId);
	}
}
