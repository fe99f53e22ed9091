/*
 * This file has to do with the tasks that
 * give rewards to players
 * */

using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Lists reward tasks from Task.all as TaskItem rows and handles the go, claim and skip actions.
/// Awake finds the menu, shop and gold panels by child name under the object tagged Canvas, so
/// those names must exist there.
/// </summary>
public class TaskPanel : MonoBehaviour {

    //------ variables or objects that show the text ------
    public GameObject _textDialog;
    public GameObject _confirmDialog;
    public GameObject _taskItemPrefab;
    public ScrollRect _scroll;

    private TaskProfile _task;
    private PanelManager _menuMgr;
    private PanelManager _shopPanelMgr;
    private Animator _shopMenu;
    private Animator _goldPanel;

    //-------------------------------
    private int _itemMax = 6;
    private List<GameObject> _itemList = new List<GameObject>();



    private void Awake()
    {

        GameObject canvas = GameObject.FindGameObjectWithTag("Canvas");

        this._menuMgr = canvas.transform.Find("MenuManager").gameObject.GetComponent<PanelManager>();
        this._shopMenu = canvas.transform.Find("Shop").GetComponent<Animator>();
        this._shopPanelMgr = this._shopMenu.transform.Find("ShopPanelManager").GetComponent<PanelManager>();
        this._goldPanel = this._shopMenu.transform.Find("Panel_Gold").GetComponent<Animator>();
    }

    private void OnEnable()
    {
        this.RefreshList();
    }


    //-------------- show the list --------------
    public void RefreshList()
    {
        foreach (GameObject item in this._itemList)
        {
            // DestroyImmediate removes the old rows within this frame, so they are not laid out
            // beside the new ones.
            DestroyImmediate(item);
        }
        this._itemList.Clear();

        // A value of 1 scrolls the list back to its top.
        this._scroll.verticalNormalizedPosition = 1;

        if (Task.all.Count > 0)
        {
            // Task.all is read at indices 1 to Task.all.Count, in pages of _itemMax. With 14 tasks
            // the pages are 1-6, 7-12 and 13-14, where pageEnd 19 is clamped to 15. Only the
            // unclaimed tasks of the first page that has any are shown.
            int page = 1;
            bool loop = true;
            while (loop)
            {
                int pageStart = 1 + this._itemMax * (page - 1);
                // Entries 1 to Task.all.Count must all be readable, because every index in that
                // range can be visited.
                pageStart = Mathf.Clamp(pageStart, 1, Task.all.Count);
                int pageEnd = pageStart + this._itemMax;
                pageEnd = Mathf.Clamp(pageEnd, 1, Task.all.Count + 1);

                for (int i = pageStart; i < pageEnd; i++)
                {
                    // Claimed tasks are skipped. The first unclaimed task found makes the paging
                    // stop after the current page, so every unclaimed task on that page is still
                    // listed.
                    if (!Task.all[i].GetBonus)
                    {
                        loop = false;
                        GameObject itemObj = Instantiate(this._taskItemPrefab);
                        itemObj.transform.SetParent(this._scroll.content);
                        itemObj.transform.localScale = Vector3.one;
                        itemObj.transform.localPosition = Vector3.zero;
                        this._itemList.Add(itemObj);

                        TaskItem item = itemObj.GetComponent<TaskItem>();

                        item.InitItem(Task.all[i]);
                        item.GoListener = this.GoTask;
                        item.GetListener = this.GetReward;
                        item.SkipListener = SkipTask;

                    }
                }
                // Paging also stops after the last page, so when every task is claimed the list
                // stays empty.
                if (pageEnd >= Task.all.Count + 1)
                {
                    loop = false;
                }
                page++;
            }
        }
    }


    //---------- go to the task ---------------
    public void GoTask(TaskProfile task)
    {
        this._task = task;
        GameManager.share.currentTask = this._task;
        // currentLevel is cleared, so only currentTask is set for the coming game.
        GameManager.share.currentLevel = null;

        //go the the task and begin to play.
        GameManager.share.singleModeType = this._task.singleType;

        // The numeric value of the mode becomes the scene number, clamped to 1 to 5: a value of 0
        // loads S1 and 6 loads S5.
        int sceneID = (int)_task.singleType;
        GameManager.share.playMode = ControllerMode.Single;
        GameManager.share.sceneID = Mathf.Clamp(sceneID, 1, 5);
        GameSceneManager.share.Loading("S" + GameManager.share.sceneID);
    }

    //--------- get the reward -----------------------
    public void GetReward(TaskProfile task)
    {
        this._task = task;
        // The task is marked claimed before payment, and RefreshList then drops its row. Bonus
        // types other than Cash and Coin pay nothing here.
        task.GetBonus = true;

        //add the money that the player has earned.
        if (task.bonusType == TaskBonusType.Cash)
        {
            GlobalData.share.AddUserMoney(MoneyType.Cash, task.bonusCount);
        }
        else if(task.bonusType == TaskBonusType.Coin)
        {
            GlobalData.share.AddUserMoney(MoneyType.Coin, task.bonusCount);
        }

        this.RefreshList();
    }

    //---------- skip the task ---
    public void SkipTask(TaskProfile task)
    {
        this._task = task;
        // _task holds the task for SkipDialogConfirmCallback, which reads it once the dialog
        // answers.
        ConfirmDialog dialog = Instantiate(this._confirmDialog).GetComponent<ConfirmDialog>();
        dialog.transform.parent = this.transform;

        dialog.SetContent("Are you sure to pay  <color=#c3ff55>" + task.skipCost + "</color>  coins to skip this mission?");
        dialog.AddConfirmListener(this.SkipDialogConfirmCallback);
        dialog.AddCancelListener(this.SkipDialogCancelCallback);
    }

    public void SkipDialogConfirmCallback(GameObject dialog)
    {
        int currCoinCount = GlobalData.share.GetUserMoney(MoneyType.Coin);
        // With too few coins, the shop opens on its gold panel and the dialog stays open.
        if (currCoinCount < this._task.skipCost)
        {
            _menuMgr.OpenSubPanel(_shopMenu);
            _shopPanelMgr.OpenPanel(_goldPanel);
        }
        else
        {
            // The skip cost is paid by adding a negative amount. The task is then marked claimed
            // without paying its bonus, and the dialog is hidden.
            GlobalData.share.AddUserMoney(MoneyType.Coin, -this._task.skipCost);
            this._task.GetBonus = true;
            this.RefreshList();
            dialog.SetActive(false);
        }
    }

    public void SkipDialogCancelCallback(GameObject dialog)
    {
    }
}
