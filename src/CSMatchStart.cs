/*
 * Drives the searching screen of the tournament. When enabled, it asks GlobalData to add the
 * tournament core and plays the searching sounds. After about three seconds it waits until
 * CSMatchCore reports a successful draw, then opens the bracket panel and charges the entry fee.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CSMatchStart : MonoBehaviour
{
    public PanelManager _panelManager;
    public Animator _matchPanel;

    void OnEnable()
    {
        GlobalData.share.AddCSMatchCore();
        StartCoroutine(Timer());
        GameSoundController.share.PlayFinding(0);
        GameBMGController.share.PlaySearching();
    }

    IEnumerator Timer()
    {
        yield return new WaitForSeconds(3 * Time.timeScale);
        StartCoroutine(WaitMatch());
    }

    IEnumerator WaitMatch()
    {
        // WaitUntil polls every frame, and CSMatchCore.share must exist by then. MatchSuccess
        // becomes true when the quarterfinal draw finishes in CSMatchCore.Start.
        yield return new WaitUntil(() => CSMatchCore.share.MatchSuccess);
        _panelManager.OpenPanel(_matchPanel);
        GameBMGController.share.PlayOutGame();
        // The fee is looked up by sceneID - 1 and added as a negative amount. The bracket screen
        // uses the same index to refund it to a runner-up.
        GlobalData.share.AddUserMoney(MoneyType.Coin, -GlobalData.share.GetTouramentEntryFee(GameManager.share.sceneID - 1));
    }

    public void Return()
    {
        GlobalData.share.RemoveCSMatchCore();
    }
}
