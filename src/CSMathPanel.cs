/*
 * Shows one bracket pairing: both names, and once the scores differ, a white head and a medal for
 * the winner with a gray head for the loser.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CSMathPanel : MonoBehaviour{
    public Text[] _names;
    public Image[] _heads;
    public Image[] _medals;
    public Color _grayColor;

	public void SetMatchPlayer(CSMatchGroup g,string title){
		_names [0].text = g.player1.name;
		// Both players must be set, so only complete groups can be passed in.
		_names [1].text = g.player2.name;
		// Equal scores, such as 0-0 before a match is played, leave the heads and medals as
		// OnDisable last reset them.
		if (g.score1 != g.score2) {
			if (g.score1 > g.score2) {
				_heads [0].color = Color.white;
				_heads [1].color = _grayColor;
				_medals [0].gameObject.SetActive (true);
				_medals [1].gameObject.SetActive (false);
			} else {
				_heads [0].color = _grayColor;
				_heads [1].color = Color.white;
				_medals [0].gameObject.SetActive (false);
				_medals [1].gameObject.SetActive (true);
			}
		}
	}

    void OnDisable()
    {
        // The two slots are reset to placeholder names, white heads and hidden medals, so a reused
        // panel starts neutral.
        for (int i = 0; i < 2; i++)
        {
            _names[i].text = "???";
            _heads[i].color = Color.white;
            _medals[i].gameObject.SetActive(false);
        }
    }
}
