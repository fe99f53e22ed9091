/*
 * Drives one row of the ball shop. InitItem fills the row's images, bars and texts from a profile,
 * and switches to the owned panel when the ball is bought. The Buy and Use buttons play a click
 * sound and then call the single handler the store registered for each.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallItem : MonoBehaviour {

    public Image _ballImage;
    public Image _speedBar;
    public Image _gripBar;
    public Image _costImage;
    public Sprite _goldSprite;
    public Sprite _cashSprite;

    public Text _itemName;
    public Text _costText;
    public GameObject _panel1;
    public GameObject _panel2;
    public GameObject _inUsingTag;
    public GameObject _buttonUse;

    public System.Action<BallItem> _buyListener;
    public System.Action<BallItem> _useListener;
    public BallProfile pf;

    public void InitItem(BallProfile ball)
    {
        pf = ball;
        _ballImage.sprite = ball.imageSprite;
        // Speed and grip are floats on a 0 to 100 scale, so a speed of 75 fills the bar to 0.75.
        _speedBar.fillAmount = ball.speed/100;
        _gripBar.fillAmount = ball.grip/100;
        _itemName.text = ball.name;
        _costText.text = ball.price.ToString("N0");
        _costImage.sprite = ball.costType == MoneyType.Coin ? _goldSprite : _cashSprite;
        _costImage.SetNativeSize();

        // An unbought ball leaves both panels as the prefab set them. An owned ball that is not in
        // use keeps its use button.
        if(ball.IsBuy)
        {
            _panel1.SetActive(false);
            _panel2.SetActive(true);

            //正在使用中就不顯示使用按鈕
            if(GlobalData.share.UsingBall == ball.id)
            {
                _inUsingTag.SetActive(true);
                _buttonUse.SetActive(false);
            }           
        }
    }

    public void AddBuyListener(System.Action<BallItem> listener)
    {
        // Assigning replaces any earlier handler rather than adding to it. Buy or Use will fail if
        // it is called before a handler is set.
        _buyListener = listener;
    }

    public void AddUseListener(System.Action<BallItem> listener)
    {
        _useListener = listener;
    }

    public void Buy()
    {
        GameSoundController.share.PlayButton();
        _buyListener.Invoke(this);
    }

    public void Use()
    {
        GameSoundController.share.PlayButton();
        // The chosen ball is saved before the handler runs, so the store's refresh sees the new
        // ball in use.
        GlobalData.share.UsingBall = pf.id;
        _useListener.Invoke(this);
    }

}
