// Stand-in for the crash-report service, which can't be had here: its calls only log.
using UnityEngine;

public static class BuglyAgent
{
	public static void ConfigDebugMode(bool enable)
	{
		Debug.Log("bugly: ConfigDebugMode " + enable);
	}

	public static void EnableExceptionHandler()
	{
		Debug.Log("bugly: EnableExceptionHandler");
	}
}
