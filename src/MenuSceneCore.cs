/*
 * Opens the menu panel matching MainMenuManager's current menu, falling back to the main menu for
 * any type without its own panel here. While enabled it plays out-of-game music and shows the
 * banner. Escape asks the SDK manager to exit, and gPlusRank opens the Google leaderboard.
 */
using UnityEngine;

public class MenuSceneCore : MonoBehaviour
{
    public PanelManager _menuManager;
    public Animator _mainMenu, _championshipsMenu,  _missionsMenu, _classicSelectMenu;
    // Use this for initialization
    void Start()
    {
        switch (MainMenuManager.share.currentMenu)
        {
            case MenuType.Main:
                _menuManager.OpenPanel(_mainMenu);
                break;
            case MenuType.CSMath:
                _menuManager.OpenPanel(_championshipsMenu);
                break;
            case MenuType.Missions:
                _menuManager.OpenPanel(_missionsMenu);
                break;
            case MenuType.ClassicSelect:
                _menuManager.OpenPanel(_classicSelectMenu);
                break;
            // COMMath, CrazyMath and SinglePalyer land here.
            default:
                _menuManager.OpenPanel(_mainMenu);
                break;
        }
    }

    private void OnEnable()
    {
        GameBMGController.share.PlayOutGame();
        GameSDKManager.share.ShowBanner(true);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GameSDKManager.share.ExitGame();
        }
    }

    public void gPlusRank()
    {
        GameSDKManager.share.GoogleLB();
    }


}
