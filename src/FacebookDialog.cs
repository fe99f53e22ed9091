/*
 * Menu dialog for the Facebook features: enabling it asks GameSDKManager.share for friends'
 * scores. Its buttons forward like and share to the same manager, and the rank button hides this
 * dialog and shows the ranking layer.
 */
using UnityEngine;

public class FacebookDialog : MonoBehaviour
{
    public GameObject facebookRankingLayer;

    void OnEnable()
    {
        GameSDKManager.share.FacebookGetFriendsScore();
    }

    public void LikeBtnCallback()
    {
        GameSDKManager.share.FacebookLike();
    }

    public void ShareBtnCallback()
    {
        GameSDKManager.share.FacebookShare();
    }

    public void RankBtnCallback()
    {
        facebookRankingLayer.SetActive(true);
        this.gameObject.SetActive(false);
    }

    public void CloseBtnCallback()
    {
        this.gameObject.SetActive(false);
    }
}
