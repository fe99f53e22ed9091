/*
 * Shows one task in a list row: title, description, bonus icon and count. The row toggles between
 * an unfinished and a finished panel. Its three buttons forward the task to listeners set from
 * outside.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TaskItem: MonoBehaviour
{
	public Text _title;
	public Text _desc;
	public Sprite[] _bonusSprites;

	public Image _bonusImage;
	public Text _bonusText;

	public GameObject _panel1;
	public GameObject _panel2;


	private TaskProfile _task;
	public Action<TaskProfile> SkipListener
	{
		get
		{
			return this._skipListener;
		}
		set
		{
			this._skipListener = value;
		}
	}
	private Action<TaskProfile> _skipListener;

	public Action<TaskProfile> GetListener
	{
		get
		{
			return this._getListener;
		}
		set
		{
			this._getListener = value;
		}
	}
	private Action<TaskProfile> _getListener;
	public Action<TaskProfile> GoListener
	{
		get
		{
			return this._goListener;
		}
		set
		{
			this._goListener = value;
		}
	}
	private Action<TaskProfile> _goListener;


	public void InitItem(TaskProfile t)
	{
		_task = t;
		_desc.text = _task.Describe();
		_title.text = "Mission " + t.id;
		// The bonus type's numeric value indexes the sprite array, so the array needs an entry for
		// every type used.
		_bonusImage.sprite = _bonusSprites[(int)t.bonusType];
		_bonusText.text = t.bonusCount.ToString();
		
		// _panel1 shows while the task is unfinished and _panel2 once it is finished.
		_panel1.SetActive(! t.Finished);
		_panel2.SetActive(t.Finished);
	}
	public void GoTask()
	{
		// The click sound plays even when no listener is set.
		GameSoundController.share.PlayButton();
		if(_goListener != null)
			_goListener(_task);
	}
	public void Skip()
	{
		GameSoundController.share.PlayButton();
		if(_skipListener != null)
			_skipListener(_task);
	}
	public void GetReward()
	{
		GameSoundController.share.PlayButton();
		if(_getListener != null)
			_getListener (_task);
	}
}
