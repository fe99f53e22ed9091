/*
 * Showing this panel pauses online play. Its buttons resume play or return to the main menu, and
 * the championship quit first removes the stored match.
 */
using UnityEngine;

public class PausePanel : MonoBehaviour
{
    private void OnEnable()
    {
        GameController.share.OnlinePause();
    }

    public void Quit()
    {
        GameSceneManager.share.GotoMainMenuScene(MenuType.Main);
    }

    public void Resume()
    {
        GameController.share.OnlineResume();
    }

    public void QuitChampionShips()
    {
        GlobalData.share.RemoveCSMatchCore();
        GameSceneManager.share.GotoMainMenuScene(MenuType.Main);
    }
}
