using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Final classic score; two seconds after it shows, the classic over panel opens.
/// </summary>
public class ScorePanel : MonoBehaviour
{
	public Text _playerScoreText;
	public Text _competitorScoreText;

	public void SetScore(int player, int competitor)
	{
		_playerScoreText.text = player.ToString();
		_competitorScoreText.text = competitor.ToString();
	}

	void OnEnable()
	{
		StartCoroutine(ShowOver());
	}

	IEnumerator ShowOver()
	{
		yield return new WaitForSeconds(2);
		var controller = (ClassicModelController)GameController.share;
		controller._menuManager.OpenPanel(controller._overMenu);
	}
}
