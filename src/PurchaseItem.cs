/*
 * Shows one real-money pack with its percent bonus and dollar price. Buy hands the purchase ID to
 * GameSDKManager.DoBilling.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseItem : MonoBehaviour
{
    public Image _image;
    public Text _addText;
    public Text _oldCountText;
    public Text _nowCountText;
    public Text _priceText;

    private PurchaseProfile profile;


    public void InitItem(PurchaseProfile p)
    {
        profile = p;
        // For example, an old count of 200 and a new count of 300 give a bonus of 50%.
        int percentAdd = (int)(100f * (p.nowCount - p.oldCount) / p.oldCount);
        _image.sprite = p.image;
        _image.SetNativeSize();
        _addText.text = "+" + percentAdd.ToString() + "%";
        _oldCountText.text = p.oldCount.ToString("N0");
        _nowCountText.text = p.nowCount.ToString("N0");
        _priceText.text = "$ " + p.price.ToString();
    }

    public void Buy()
    {
        GameSoundController.share.PlayButton();
        // Nothing is credited here. The item only sends the purchase ID to the billing call.
        GameSDKManager.share.DoBilling(this.profile.purchaseID);
    }

}
