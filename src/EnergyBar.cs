/*
 * Draws an energy bar as a fill amount plus a label, with two looks. Index 1 of the sprite and
 * colour arrays is the filled state and index 0 the unfilled one.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyBar : MonoBehaviour
{
	public Image _bar;
	public Image _barBg;

	public Text _text;
	public Sprite[] _barSprites;
	public Sprite[] _bgSprites;
	public Color[] _textColors;

	public void SetText(string factor)
	{
		_text.text = factor;
	}

	public void SetProgress(float p)
	{
		// Unity clamps Image.fillAmount to the range 0 to 1.
		_bar.fillAmount = p;
	}

	public void SetStatus(bool isEnergyFilled)
	{
		if (isEnergyFilled)
		{
			_bar.sprite = _barSprites[1];
			_barBg.sprite = _bgSprites[1];
			_text.color = _textColors[1];
		}
		else
		{
			_bar.sprite = _barSprites[0];
			_barBg.sprite = _bgSprites[0];
			_text.color = _textColors[0];
		}
	}
}
