using UnityEngine;

/// <summary>
/// Offered when a round runs out: a video gives the mode's extra balls or seconds, once a round.
/// </summary>
public class ExtraMenu : MonoBehaviour
{
	public int _extra;

	public void VideoRelive()
	{
		GameController controller = GameController.share;
		if (controller.IsVideoReliveMax() || !GameSDKManager.share.HasVideo())
		{
			return;
		}
		GameSDKManager.share.ShowVideo(() => controller.Relive(_extra, true));
	}
}
