using UnityEngine;
using UnityEngine.UI;

public class SingleMainMenu : MonoBehaviour
{
    public GameObject _timePanel;

    public GameObject _ballPanel;

    public GameObject _targetPanel;

    public Text _playerName;

    void Start()
    {
        var type = GameManager.share.singleModeType;
        if (type == SingleType.CHALLENGE)
        {
            _targetPanel.SetActive(true);
        }
        // CHALLENGE shows both the target and time panels. Any type not listed here gets the ball
        // panel instead. Panels are only ever switched on, so they must start inactive.
        if (type == SingleType.CHALLENGE || type == SingleType.TIME_ATTACK || type == SingleType.THREE_POINT)
        {
            _timePanel.SetActive(true);
        }
        else
        {
            _ballPanel.SetActive(true);
        }

        _playerName.text = GlobalData.share.Player.name;
    }
}
