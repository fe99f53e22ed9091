/*
 * On Start, spawns the controller prefab that matches GameManager's play mode and places it at the
 * origin; with no GameManager or mode None, nothing is spawned.
 */
using UnityEngine;

public class ControllerCreator : MonoBehaviour {

	public GameObject _classicController;
	public GameObject _touramentController;
	public GameObject _singleController;
	public GameObject _newGuideController;

	void Start () {
		if (GameManager.share == null || GameManager.share.playMode == ControllerMode.None) {
			return;
		}
		GameObject go = null;
		// A mode without a case leaves go null, so nothing is positioned.
		switch (GameManager.share.playMode) {
		case ControllerMode.NewGuide:
			go = Instantiate (_newGuideController);
			break;
		case ControllerMode.Classic:
			go = Instantiate (_classicController);
			break;
		case ControllerMode.Tourament:
			go = Instantiate (_touramentController);
			break;
		case ControllerMode.Single:
			go = Instantiate (_singleController);
			break;
		}
		if (go != null) {
			go.transform.position = Vector3.zero;
		}
	}
}
