/*
 * Lists balls from the Ball table in a scroll view as one of three tabs: unbought coin balls,
 * unbought cash balls, or owned balls. Every refresh destroys all rows and rebuilds them from the
 * table. When a purchase succeeds, the row fades out and a copy of the ball icon flies to a target
 * before the list is rebuilt. Using a ball also triggers a rebuild, and the scroll position is
 * kept.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BallStore : MonoBehaviour {
    public GameObject _itemPrefab;
    public GameObject _dialogPrefab;
    public ScrollRect _scroll;
    public Image _animIcon;
    public Transform _animEnd;

    /// <summary>
    /// Selects the tab: 0 lists unbought coin balls, 1 lists unbought cash balls, 2 lists owned
    /// balls.
    /// </summary>
    private int _index;
    private List<GameObject> _itemList = new List<GameObject>();
    /// <summary>
    /// This is the normalized vertical scroll position applied when the list is cleared. A value of
    /// 1 is the top.
    /// </summary>
    private float _currentNorPos = 1;

    void OnEnable()
    {
        // The list is rebuilt each time the store is shown, so purchases made elsewhere appear.
        RefreshList();
    }

    private void ClearList()
    {
        foreach (var item in _itemList)
        {
            // DestroyImmediate removes each row at once instead of at the end of the frame, so old
            // rows are gone before the new ones are added under the same content.
            DestroyImmediate(item);
        }
        _itemList.Clear();

        // The scroll position is restored here, before the new rows are created.
        _scroll.verticalNormalizedPosition = _currentNorPos;
    }

    // 創建物件
    private void CreateItem(BallProfile pf)
    {
        var item = Instantiate<GameObject>(_itemPrefab);
        item.transform.SetParent(_scroll.content);
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        _itemList.Add(item);
        var ballItem = item.GetComponent<BallItem>();
        ballItem.InitItem(pf);
        ballItem.AddBuyListener(BuyCallBack);
        ballItem.AddUseListener(UseCallBack);
    }

    // 更新列表
    private void RefreshList()
    {
        ClearList();

        if (_index == 0)
        {
            // Looks up ids 1 through Count, which relies on Ball giving consecutive ids from
            // sibling positions. A missing id would make the indexer throw.
            for (int i = 1; i <= Ball.all.Count; i++)
            {
                var pf = Ball.all[i];
                if (pf.costType == MoneyType.Coin && !pf.IsBuy)
                {
                    CreateItem(pf);
                }
            }
        }
        else if (_index == 1)
        {
            for (int i = 1; i <= Ball.all.Count; i++)
            {
                var pf = Ball.all[i];
                if (pf.costType == MoneyType.Cash && !pf.IsBuy)
                {
                    CreateItem(pf);
                }
            }
        }
        else if (_index == 2)
        {   // owned
            for (int i = 1; i <= Ball.all.Count; i++)
            {
                var pf = Ball.all[i];
                if (pf.IsBuy)
                {
                    CreateItem(pf);
                }
            }
        }
    }

    /// <summary>
    /// Toggle events also fire when a toggle is switched off. Only the toggle being switched on
    /// changes the tab, and it resets the list to the top.
    /// </summary>
    public void StandardCLick(bool isOn)
    {
        if(isOn)
        {
            _index = 0;
            _currentNorPos = 1;
            RefreshList();
        }
    }

    public void PremiumClick(bool isOn)
    {
        if (isOn)
        {
            _index = 1;
            _currentNorPos = 1;
            RefreshList();
        }
    }

    public void OwnedClick(bool isOn)
    {
        if (isOn)
        {
            _index = 2;
            _currentNorPos = 1;
            RefreshList();
        }
    }

    private void BuyCallBack(BallItem item)
    {
        // An owned ball is never charged a second time.
        if (item.pf.IsBuy)
        {
            return;
        }

        //金幣
        if (item.pf.costType == MoneyType.Coin)
        {
            var hadCoin = GlobalData.share.GetUserMoney(MoneyType.Coin);
            // When the player lacks coins, the purchase panel opens on page 1 and nothing is
            // deducted.
            if (hadCoin < item.pf.price)
            {
                ShopPanel.share.OpenPanel(1);
                return;
            }

            // A negative amount is passed to deduct the price, and then ownership is saved.
            GlobalData.share.AddUserMoney(MoneyType.Coin, -item.pf.price);
            item.pf.IsBuy = true;

        }
        else
        {   //現金
            var hadCash = GlobalData.share.GetUserMoney(MoneyType.Cash);

            if (hadCash < item.pf.price)
            {
                // When the player lacks cash, the purchase panel opens on page 2 and nothing is
                // deducted.
                ShopPanel.share.OpenPanel(2);
                return;
            }

            GlobalData.share.AddUserMoney(MoneyType.Cash, -item.pf.price);
            item.pf.IsBuy = true;
        }

        //Umeng Lv2:球 Ball 1:金幣 2:鑽石=現金=USD
        GameSDKManager.share.UmengBuy(item.pf.ballID, 1, item.pf.price);

        // 球動畫
        item._ballImage.gameObject.SetActive(false);

        // Each image and text in the row fades to transparent over one second while the icon
        // flies.
        var images = item.GetComponentsInChildren<Image>();
        foreach (var image in images)
        {
            image.DOFade(0, 1).SetEase(Ease.InCubic).SetAutoKill();
        }

        var texts = item.GetComponentsInChildren<Text>();
        foreach (var text in texts)
        {
            text.DOFade(0, 1).SetEase(Ease.InCubic).SetAutoKill();
        }

        // The shared fly icon is reused between purchases, so its alpha, sprite, position and
        // scale are reset before each flight.
        var color = _animIcon.color;
        color.a = 1;
        _animIcon.color = color;
        _animIcon.sprite = item._ballImage.sprite;

        _animIcon.transform.position = item._ballImage.transform.position;
        _animIcon.transform.localScale = Vector3.one;
        _animIcon.gameObject.SetActive(true);

        // Join runs the move and the shrink to 0.6 together, both for one second, under a single
        // ease.
        var moveTween = _animIcon.transform.DOMove(_animEnd.position, 1);
        var scaleTween = _animIcon.transform.DOScale(0.6f, 1);

        var seq = DOTween.Sequence();
        seq.Join(moveTween).Join(scaleTween);
        seq.SetEase(Ease.InCubic);

        // When the flight ends, the target pulses up to 1.2 and back. The current scroll position
        // is saved so the rebuild does not jump to the top.
        seq.OnComplete(() =>
        {
            _animEnd.DOScale(1.2f, 0.2f).SetLoops(2, LoopType.Yoyo);
            _animIcon.gameObject.SetActive(false);
            _currentNorPos = _scroll.verticalNormalizedPosition;
            RefreshList();
        });

        seq.SetAutoKill();
    }

    private void UseCallBack(BallItem item)
    {
        // Only a rebuild is needed here, since BallItem.Use has already saved the chosen ball.
        _currentNorPos = _scroll.verticalNormalizedPosition;
        RefreshList();
    }
    
}
