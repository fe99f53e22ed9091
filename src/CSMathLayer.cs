/*
 * Displays the tournament bracket and decides what happens next for the local player. On enable it
 * fills the quarterfinal, semifinal and final panels from CSMatchCore's group lists and shows a
 * message in a spawned dialog. If the player is still promoted, the return button is hidden and
 * the next match starts after a delay. Otherwise the button is shown, and at the end of the
 * tournament the winner's prize or the runner-up's entry-fee refund is paid once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSMathLayer : MonoBehaviour
{
    public CSMathPanel[] _panels1;
    public CSMathPanel[] _panels2;
    public CSMathPanel _panels3;
    public GameObject _returnButton;
    public GameObject _dialogPrefab;

    void OnEnable()
    {
        TextDialogPanel dialog = Instantiate(_dialogPrefab).GetComponent<TextDialogPanel>();
        dialog.transform.parent = transform;
        List<CSMatchGroup> quarterfinalGroups = CSMatchCore.share.QuarterfinalGroups;
        // Panels are filled by index, so _panels1 needs at least four entries and _panels2 at
        // least two. Stages that have not been drawn yet have empty lists and leave their panels
        // as they are.
        for (int index = 0; index < quarterfinalGroups.Count; index++)
        {
            _panels1[index].SetMatchPlayer(quarterfinalGroups[index], "1/4");
        }

        List<CSMatchGroup> semifinalGroups = CSMatchCore.share.SemifinalGroups;
        for (int index = 0; index < semifinalGroups.Count; index++)
        {
            _panels2[index].SetMatchPlayer(semifinalGroups[index], "1/2");
        }

        List<CSMatchGroup> finalGroups = CSMatchCore.share.FinalGroups;
        for(int index = 0; index < finalGroups.Count; index++)
        {
            _panels3.SetMatchPlayer(finalGroups[index], "Final");
        }

        if (CSMatchCore.share)
        {
            if (CSMatchCore.share.Promoted)
            {
                _returnButton.SetActive(false);
                if (CSMatchCore.share.Status == CSStatus.QUARTERFINAL)
                {
                    Debug.Log("1/4 赛开始！");
                    dialog.SetText("Semi-Final I will begin!");
                }
                else
                {
                    Debug.Log("恭喜进入下一轮！");
                    dialog.SetText("Congratulations! You will move to next round!");
                }
                StartCoroutine(MatchOver());
            }
            else
            {
                _returnButton.SetActive(true);
                if (CSMatchCore.share.Status == CSStatus.END)
                {
                    if (CSMatchCore.share.ChallengeSuccess)
                    {
                        Debug.Log("夺取总冠军");
                        dialog.SetText("Congratulations! You won the tourament!");
                        // The winner gets the prize and the runner-up gets the entry fee back,
                        // both looked up by sceneID - 1 and paid on the first showing only.
                        if (!CSMatchCore.share.PrizePaid)
                            GlobalData.share.AddUserMoney(MoneyType.Coin, GlobalData.share.GetTouramentPrize(GameManager.share.sceneID - 1));
                    }
                    else
                    {
                        Debug.Log("获取亚军");
                        dialog.SetText("Congratulations! You won the runner up!");
                        if (!CSMatchCore.share.PrizePaid)
                            GlobalData.share.AddUserMoney(MoneyType.Coin, GlobalData.share.GetTouramentEntryFee(GameManager.share.sceneID - 1));
                    }
                    // The flag is set whether the player won or lost the final, so reopening this
                    // screen never pays a second time.
                    CSMatchCore.share.PrizePaid = true;
                }
                else
                {
                    Debug.Log("很遗憾！晋级失败！");
                    dialog.SetText("You lose! Try again win the reward!");
                }
            }
        }
    }
    #region 比赛开始
    /// <summary>
    /// 比赛开始
    /// </summary>
    IEnumerator MatchOver()
    {
        // After the delay, DoAI fills in every other group's score before the match scene loads.
        // When the player returns, DoGroup then has a result for every group. For example, sceneID
        // 2 loads the scene "S2".
        yield return new WaitForSeconds(3 * Time.timeScale);
        CSMatchGroup myGroup = CSMatchCore.share.MyselfGroup();
        if (myGroup != null)
        {
            CSMatchCore.share.DoAI(); 
            GameManager.share.playMode = ControllerMode.Tourament;
            GameSceneManager.share.Loading("S" + GameManager.share.sceneID.ToString());
        }
    }
    #endregion
    public void ReturnBtonCallback()
    {
        GlobalData.share.RemoveCSMatchCore();
    }
    public void SetIndex(int index)
    {
    }
}
