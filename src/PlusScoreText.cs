/*
 * Floating score label: sets its score and description texts with colours chosen by index from two
 * arrays, and hides its object when AnimationComplete is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlusScoreText : MonoBehaviour
{
	public Text _scoreText;
	public Text _descText;

	public Color[] _colors;
	public Color[] _descColors;

	public void AnimationComplete()
	{
		gameObject.SetActive(false);
	}

	public void SetScore(string content, int colorIndex = 0)
	{
		_scoreText.text = content;
		// colorIndex must be within _colors; the default is 0.
		_scoreText.color = _colors[colorIndex];
	}

	public void SetDesc(string content, int colorIndex = 0)
	{
		_descText.text = content;
		_descText.color = _descColors[colorIndex];
	}
}
