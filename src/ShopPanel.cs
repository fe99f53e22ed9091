/*
 * Controls the shop overlay: it opens sub-panels by index through a PanelManager and plays a
 * falling-coin effect after a purchase. The _mainIn flag remembers that the shop was entered
 * through its main menu, and Return uses it to decide between going back to that menu and closing
 * the shop. Disabling the shop clears this flag.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 购买界面
/// </summary>
public class ShopPanel : MonoBehaviour
{
	public static ShopPanel share;

	public PanelManager _menuManager;		//面板管理器
	public Animator _mainMenu;				//主菜单
	public Animator _cashPanel;				//购买钻石界面
	public Animator _coinPanel;				//购买金币界面
	public Animator _ballPanel;             //购买网球界面
	public Animator _energyPanel;           //购买体力界面
    public GameObject _coinPrefab;			//金币预制
	public GameObject _cashPrefab;			//钻石预制

	private bool _mainIn;					//需要返回主菜单界面

	void Awake ()
	{
		share = this;
	}

	void OnEnable ()
	{
		// Moving the panel to the last sibling makes it draw above the other UI children of the
		// same parent.
		transform.SetAsLastSibling ();	// 商店窗口
	}

	void OnDisable ()
	{
		_mainIn = false;
	}

    /// <summary>
    /// 打开界面
    /// </summary>
    public void OpenPanel (int index)
	{
		// Index values outside 0 to 4 do nothing.
		switch (index) {
		case 0:	//打开主菜单
			_mainIn = true;
			_menuManager.OpenPanel (_mainMenu);
			break;
		case 1://打开购买金币界面
			_menuManager.OpenPanel (_coinPanel);
			break;
		case 2://打开购买钻石界面
			_menuManager.OpenPanel (_cashPanel);
			break;
        case 3://打开购买网球界面
            _menuManager.OpenPanel(_ballPanel);
            break;
        case 4://打开购买体力界面
            _menuManager.OpenPanel(_energyPanel);
            break;
        default:
			break;
		}
	}

    /// <summary>
    /// 返回
    /// </summary>
	public void Return ()
	{
        GameSoundController.share.PlayButton();
        // If the shop was entered through its main menu, Return goes back to that menu from a
        // sub-panel, and closes the shop only when the menu itself is showing.
        if (_mainIn) {
			if(_mainMenu.gameObject.activeSelf){
                gameObject.SetActive (false);
            }else{
                _menuManager.OpenPanel(_mainMenu);
            }
		} else 
			gameObject.SetActive (false);
	}

    /// <summary>
    /// 充值事件
    /// </summary>
    public void RechargeEvent(MoneyType type)
    {
        GameSoundController.share.PlayGetCoins();
        // Cash spawns the cash prefab, and every other money type spawns coins.
        if (type == MoneyType.Cash){
            StartCoroutine(RechargeSuccess(_cashPrefab));
        }
        else{
            StartCoroutine(RechargeSuccess(_coinPrefab));
        }
    }

    /// <summary>
    /// 充值成功
    /// </summary>
    System.Collections.IEnumerator RechargeSuccess(GameObject prefab)
    {
        int awardImgCount = 50;     //图片数量
        // Screen.width / 2 is integer division before the conversion to float, so 1080 gives 540.
        // Images start at a random x within that range on either side of the center.
        float posXRange = Screen.width / 2;
        float posY = Screen.height / 2;
        for (int i = 0; i < awardImgCount; i++)
        {
            GameObject imgAward = GameObject.Instantiate(prefab);
            imgAward.transform.SetParent(transform, false);
            float initPosX = Random.Range(-posXRange, posXRange);
            imgAward.transform.localPosition = new Vector3(initPosX, posY, 0);
            float time = Random.Range(0.3f, 0.8f);
            // DOMoveY works in world space, so each image falls to world y -10 over 0.3 to 0.8
            // seconds and is destroyed when its tween completes.
            Tween tween = imgAward.GetComponent<Image>().rectTransform.DOMoveY(-10, time);
            tween.SetEase(Ease.InQuad).OnComplete(() =>
            {
                GameObject.Destroy(imgAward);
            });
            // Yielding once per loop spawns one image per frame, which spreads the 50 images over
            // 50 frames.
            yield return null;
        }
    }
}
