/*
 * Button handlers for the Google dialog. Three forward to GameSDKManager, and close hides the
 * dialog.
 */
using UnityEngine;
public class GoogleDialog : MonoBehaviour {
	public void LikeBtnCallback()
	{
		GameSDKManager.share.GoogleLike ();
	}

	public void ShareBtnCallback()
	{
		GameSDKManager.share.GoogleShare ();
	}

	public void RankBtnCallback()
	{
		GameSDKManager.share.GoogleLB ();
	}

	public void CloseBtnCallback() {
		gameObject.SetActive (false);
	}
}
