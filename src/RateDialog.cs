/*
 * A rating prompt moved above its siblings when shown. Rate calls the SDK and sets the rated flag
 * but leaves the dialog open, and close hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateDialog : MonoBehaviour
{
    private void OnEnable()
    {
        transform.SetAsLastSibling();
    }

    public void CloseBtnCallback()
    {
        GameSoundController.share.PlayButton();
        gameObject.SetActive(false);
    }

    public void RateBtnCallback()
    {
        GameSoundController.share.PlayButton();
        GameSDKManager.share.GoogleLike();
        GlobalData.share.IsRate = true;
    }
}
