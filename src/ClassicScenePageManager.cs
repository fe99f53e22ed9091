/*
 * Builds the classic stage carousel. Start makes five cards from defPage, fills each from the
 * stage tables with a random online count, and hands them to the page view. Page-change events,
 * subscribed while the object is enabled, turn every card except the current one back to its
 * front. A card click calls SelectScene. If the player's coins fall short of the entry fee, it
 * opens the coin shop; otherwise it opens the match panel with that stage index.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClassicScenePageManager : MonoBehaviour
{
	public PageView pageView;
	public GameObject defPage;
	public GameObject dialogPrefab;

	private PanelManager _menuMgr;
	private Animator _matchPage;

	private PanelManager _shopPanelMgr;
	private Animator _shopMenu;
	private Animator _goldPanel;

	void OnEnable()
	{
		if (pageView)
		{
			// Subscribing in OnEnable and unsubscribing in OnDisable keeps a disabled manager from
			// receiving page changes.
			pageView.OnPageChanged += OnPageChanged;
		}
	}

	void OnDisable()
	{
		if (pageView)
		{
			pageView.OnPageChanged -= OnPageChanged;
		}
	}

	void Awake()
	{
		GameObject canvas = GameObject.FindGameObjectWithTag("Canvas");

		_menuMgr = canvas.transform
			.Find("MenuManager").gameObject.GetComponent<PanelManager>();
		_matchPage = canvas.transform
			.Find("Classic_Match").gameObject.GetComponent<Animator>();
		_shopMenu = canvas.transform.Find("Shop").GetComponent<Animator>();
		_shopPanelMgr = _shopMenu.transform.Find("ShopPanelManager")
			.GetComponent<PanelManager>();
		_goldPanel = _shopMenu.transform.Find("Panel_Gold").GetComponent<Animator>();
	}

	void Start()
	{
		var pageList = new List<GameObject>();
		// Five stages, read from the stage tables at indices 0 to 4.
		for (var i = 0; i < 5; i++)
		{
			var page = Instantiate(defPage);
			pageList.Add(page);

			var fee = GlobalData.share.GetClassicEntryFee(i);
			var prize = GlobalData.share.GetClassicPrize(i);
			// The integer Random.Range excludes its upper bound, so this gives 100 to 1999.
			var online = Random.Range(100, 2000);
			var desc = GetDesc(i);
			var script = page.GetComponent<ClassicScenePage>();

			script.InitPage(i, fee, prize, online, desc);

			script.AddClickListener(SelectScene);
		}

		pageView.InitPageWithList(pageList);
		pageView.SetPage(0, false);
	}

	void OnPageChanged(int index)
	{
		var pageList = pageView.GetPageList();
		// Every card except the newly shown one returns to its front side.
		for (var i = 0; i < pageList.Count; i++)
		{
			if (i == index)
			{
				continue;
			}

			var page = pageList[i];
			var script = page.GetComponent<ClassicScenePage>();
			script.TurnToFront();
		}
	}

	void SelectScene(int index)
	{
		if (_menuMgr == null || _matchPage == null)
		{
			return;
		}

		// Only a strictly smaller balance blocks entry: with 300 coins and a fee of 500 the shop
		// opens; with exactly 500 the match opens.
		if (GlobalData.share.GetUserMoney(MoneyType.Coin) <
		    GlobalData.share.GetClassicEntryFee(index))
		{
			Debug.Log("金币不足，无法入场");
			// The shop opens as a sub panel so the current main panel stays open, and then its
			// gold page opens through the shop's own panel manager.
			_menuMgr.OpenSubPanel(_shopMenu);
			_shopPanelMgr.OpenPanel(_goldPanel);
			return;
		}
		_menuMgr.OpenPanel(_matchPage);
		_matchPage.GetComponent<ClassicMatchPanel>().SetIndex(index);
	}

	string GetDesc(int index)
	{
		// The description is built from the stage's game time in seconds.
		var gameTime = GlobalData.share.GetClassicGameTime(index);
		var desc = "Player who scores the most points in " +
		           gameTime + " seconds wins.";
		return desc;
	}
}
