/*
 * Holds the current task, which is cleared at start.
 */
using UnityEngine;

public class TaskManager: MonoBehaviour
{
	public static TaskManager share;
	public TaskProfile _currentTask;

	void Awake()
	{
		share = this;
	}

	// Use this for initialization
	void Start()
	{
		_currentTask = null;
	}
}
