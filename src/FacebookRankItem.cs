/*
 * Fills one ranking row: the setters write rank, name and score into their texts, and
 * downloadPicture fetches an image in a coroutine that swaps the head sprite.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the friends' ranking.
/// </summary>
public class FacebookRankItem : MonoBehaviour
{
	public Text _rankText;
	public Text _nameText;
	public Text _scoreText;
	public Image _headImage;

	public void SetRanking(int rank)
	{
		// Rank arrives zero-based, so rank 0 shows as 1.
		_rankText.text = (rank + 1).ToString();
	}

	public void SetName(string name)
	{
		_nameText.text = name;
	}

	public void SetScore(int score)
	{
		_scoreText.text = score.ToString();
	}

	public void downloadPicture(string url)
	{
		StartCoroutine(Download(url));
	}

	IEnumerator Download(string url)
	{
		WWW www = new WWW(url);
		yield return www;
		// The head image changes only when the download worked.
		if (string.IsNullOrEmpty(www.error) && www.texture != null)
		{
			Texture2D tex = www.texture;
			// The sprite spans the whole texture, pivoted at its centre.
			_headImage.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
		}
	}
}
