using UnityEngine;

/// <summary>
/// The single-player menu: each mode's button starts it in free play, with no mission and no stage.
/// </summary>
public class SinglePlayerPanel : MonoBehaviour
{
	/// <summary>
	/// mode is the SingleType value a button passes. As for missions, it picks the scene, kept to 1-5.
	/// </summary>
	public void PlayMode(int mode)
	{
		GameManager.share.currentTask = null;
		GameManager.share.currentLevel = null;
		GameManager.share.singleModeType = (SingleType)mode;
		GameManager.share.sceneID = Mathf.Clamp(mode, 1, 5);
		GameSceneManager.share.GotoSingleModel();
	}
}
