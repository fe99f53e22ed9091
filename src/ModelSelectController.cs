/*
 * Activates exactly one mode controller, chosen by the single-play type stored on GameManager.
 * Activating its GameObject lets that controller's Awake, OnEnable and Start run, so it claims
 * GameController.share and starts its game. The other controller objects are left untouched.
 */
using UnityEngine;

public class ModelSelectController : MonoBehaviour {

	public GameObject _challengeController;

	public GameObject _arcadeController;

    public GameObject _timeattackController;

    public GameObject _notmissController;

    public GameObject _freethrowController;

    public GameObject _3PointController;


	void OnEnable() {
        // The selection is read each time this object is enabled. A type with no matching case
        // activates no controller.
        switch (GameManager.share.singleModeType) { 
            case SingleType.CHALLENGE:
                _challengeController.SetActive(true);
                break;
            case SingleType.ARCADE:
                _arcadeController.SetActive(true);
                break;
            
            case SingleType.TIME_ATTACK:
                _timeattackController.SetActive(true);
                break;

            case SingleType.NOT_MISS:
                _notmissController.SetActive(true);
                break;

            case SingleType.FREE_THROW:
                _freethrowController.SetActive(true);
                break;

            case SingleType.THREE_POINT:
                _3PointController.SetActive(true);
                break;

            default:
                break;
        }
	
	}
}
