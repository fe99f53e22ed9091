// Test helpers: start the game with the host's own builders and drive it as a player does.
using System.Globalization;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	/// <summary>A fresh engine, the host's scenes, then LogoScene up to the start screen.</summary>
	public static void Boot(System.Action prepare = null)
	{
		EngineHost.Reset();
		// the data lists live as long as the process: a new run starts without them
		Level.all.Clear();
		Task.all.Clear();
		Ball.all.Clear();
		Purchase.all.Clear();
		Energy.all.Clear();
		if (prepare != null) prepare();
		Random.InitState(11);
		Scenes.Register();
		EngineHost.LoadScene("LogoScene");
		Wait(3.5f);
	}

	/// <summary>A returning player in the menu.</summary>
	public static void Menu()
	{
		Boot();
		PlayerPrefs.SetInt("New_Guide", 0);
		Tap("Start", "PlayBtnCallback");
		Wait(0.1f);
	}

	/// <summary>
	/// Starts a single mode as the menus do: a stage through its detail panel (one energy), a mission
	/// (its number, looked up once the new run has its data) through the missions panel, free play
	/// through the single-player panel; then waits out loading and the countdown.
	/// </summary>
	public static SingleModelController Single(SingleType type, LevelProfile level = null, int task = 0, System.Action prepare = null)
	{
		Menu();
		if (prepare != null) prepare();
		if (level != null)
		{
			LevelDetailPanel detail = Object.Instantiate(JourneyPanel.share._detailPanelPrefab).GetComponent<LevelDetailPanel>();
			detail.Init(level);
			detail.Play();
		}
		else if (task != 0)
		{
			Tap("MenuManager", "OpenPanel", "Missions");
			Get<TaskPanel>("Missions").GoTask(Task.all[task]);
		}
		else
		{
			Tap("MenuManager", "OpenPanel", "SinglePlayer");
			Tap("SinglePlayer", "PlayMode", ((int)type).ToString());
		}
		Wait(6);
		return (SingleModelController)GameController.share;
	}

	public static void Wait(float seconds) { EngineHost.RunSeconds(seconds); }

	/// <summary>Runs the steps under a device language, then puts back the one before.</summary>
	public static void InCulture(string name, System.Action steps)
	{
		CultureInfo before = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo(name);
		try { steps(); }
		finally { CultureInfo.CurrentCulture = before; }
	}

	public static void Tap(string name, string method = null, string arg = null) { Host.Tap(name, method, arg); }

	/// <summary>A straight upward swipe of 20 % of the screen height, then the ball's flight.</summary>
	public static void Shoot()
	{
		Host.Drag(320, 200, 320, 392);
		Wait(3);
	}

	/// <summary>A swipe far to the right, then the fall to the floor.</summary>
	public static void Miss()
	{
		Host.Drag(320, 200, 620, 392);
		Wait(4);
	}

	public static string Text(string name) { return Get<UnityEngine.UI.Text>(name).text; }

	public static T Get<T>(string name) { return Host.Find(name, true).GetComponent<T>(); }

	public static bool Active(string name)
	{
		GameObject go = Host.Find(name, true);
		return go != null && go.activeInHierarchy;
	}

	public static int Count(string name)
	{
		int n = 0;
		foreach (GameObject go in EngineHost.SceneObjects()) if (go.name == name) n++;
		return n;
	}

	public static int Coins { get { return GlobalData.share.GetUserMoney(MoneyType.Coin); } }

	public static int Cash { get { return GlobalData.share.GetUserMoney(MoneyType.Cash); } }

	public static void NoErrors() { Assert.Empty(EngineHost.Errors); }
}
