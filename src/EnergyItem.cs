/*
 * Shows one energy pack and buys it with in-game money. Buy checks the balance, deducts the price,
 * adds the pack's energy and reports an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyItem : MonoBehaviour
{
    public Image _image;
    public Text _addText;
    public Text _oldCountText;
    public Text _nowCountText;
    public Text _priceText;

    private EnergyProfile _profile;


    public void InitItem(EnergyProfile p)
    {
        _profile = p;
        // Computes the percent bonus of the new count over the old one. For example, an old count
        // of 100 and a new count of 150 give (150 − 100) × 100 / 100, which is 50, shown as
        // "+50%".
        int percentAdd = (int)(100f * (p.nowCount - p.oldCount) / p.oldCount);
        _image.sprite = p.image;
        _image.SetNativeSize();
        _addText.text = "+" + percentAdd.ToString() + "%";
        _oldCountText.text = p.oldCount.ToString("N0");
        _nowCountText.text = p.nowCount.ToString("N0");
        _priceText.text = p.price.ToString();
    }

    public void Buy()
    {
        GameSoundController.share.PlayButton();

        var hadMoney = GlobalData.share.GetUserMoney(this._profile.costType);

        if(hadMoney < this._profile.price)
        {
            // A shortfall opens purchase panel page 2 whatever the cost type, and nothing is
            // charged.
            ShopPanel.share.OpenPanel(2);
            return;
        }

        // The float price is cast to int before negating, so any fraction is dropped from the
        // deduction.
        GlobalData.share.AddUserMoney(this._profile.costType, -(int)this._profile.price);
        EnergyAssistant.share.AddEnergy(_profile.nowCount);

        //Umeng
        GameSDKManager.share.UmengOnEventValue("Energy", "Buy", "" + GlobalData.share.GetCurrentJourneyLevel(), 1);
    }

}
