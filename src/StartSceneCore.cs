/*
 * Runs the title screen. On start it plays menu music and shows a banner, and logs an event for
 * first-time players. The play button sends first-time players into the guide scene and everyone
 * else to the main menu. Each frame it checks for video, and Escape exits the game.
 */
using UnityEngine;
using System.Collections;

public class StartSceneCore : MonoBehaviour
{
	// ui
	public PanelManager panelManager;

	void Start()
	{
		GameBMGController.share.PlayOutGame();

		GameSDKManager.share.ShowBanner(true);

		// The guide flag counts as set when never saved, so a fresh install is treated as a
		// first-time player.
		if (PlayerPrefs.GetInt("New_Guide", 1) == 1)
		{
			GameSDKManager.share.UmengOnEventValue("newplayer", "enter", "1", 1);
		}
	}

	public void MoreGameBtnCallback()
	{
		GameSoundController.share.PlayButton();
		GameSDKManager.share.ShowMore();
	}

	public void PlayBtnCallback()
	{
		GameSoundController.share.PlayStart();

		if (PlayerPrefs.GetInt("New_Guide", 1) == 1)
		{
			GameManager.share.playMode = ControllerMode.NewGuide;
			GameSceneManager.share.Loading ("S2");

			GameSDKManager.share.UmengOnEventValue("newplayer", "play", "1", 1);
		}
		else
		{
			GameSceneManager.share.GotoMainMenuScene(MenuType.Main);
		}
	}

	void Update()
	{
		GameSDKManager.share.CheckHasVideo ();

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			GameSDKManager.share.ExitGame();
		}
	}

	IEnumerator Wait()
	{
		yield return new WaitForSeconds(2.0f);
		GameSceneManager.share.GotoLevelScene(-1, -1);
	}
}
