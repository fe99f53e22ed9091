/*
 * Shows the end-of-match result for the classic mode. When enabled, it reads both scores and the
 * win flag from the shared controller and styles the winner's side. It then starts a coroutine
 * that moves the stage prize from the pool counter into the winner's fee counter in fixed steps.
 * The three properties keep each counter and its on-screen text in step, so the coroutines only
 * change numbers. The two buttons leave for the main menu or the classic selection menu.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ClassicOverPanel : MonoBehaviour
{
	public Image _titleImage;
	public Sprite _victorySprite;
	public Sprite _defeatSprite;
	public Sprite _winCupSprite;
	public Sprite _defeatCupSprite;

	public Text _prizeText;
	public OverInfo _player;
	public OverInfo _competitor;
	public Color _winColor;

	public ParticleSystem _prizeEffect;

	/// <summary>
	/// Backing fields for the three counters; set them through the properties so the texts stay
	/// current.
	/// </summary>
	private int _playerFee;
	private int _competitorFee;
	private int _prizeCount;

	public int PlayerFee
	{
		get { return _playerFee; }
		set
		{
			_playerFee = value;
			_player._feeText.text = _playerFee.ToString("N0");
		}
	}

	public int CompetitorFee
	{
		get { return _competitorFee; }
		set
		{
			_competitorFee = value;
			_competitor._feeText.text = _competitorFee.ToString("N0");
		}
	}

	public int PrizeCount
	{
		get { return _prizeCount; }
		set
		{
			_prizeCount = value;
			// The coroutines subtract a fixed step that can overshoot the pool, so it is floored
			// at zero: pool 10 minus step 22 gives -12, stored and shown as 0.
			if (_prizeCount < 0)
			{
				_prizeCount = 0;
			}

			_prizeText.text = _prizeCount.ToString("N0");
		}
	}

	void OnEnable()
	{
		// The cast assumes the shared controller is the classic one; any other type throws
		// InvalidCastException.
		var gameController = (ClassicModelController)GameController.share;
		_player._scoreText.text = gameController._player.Score.ToString();
		_competitor._scoreText.text = gameController._competitor.Score.ToString();
		_prizeText.gameObject.SetActive(true);

		var sceneId = GameManager.share.sceneID;
		// The prize is looked up at sceneID - 1, the same index the coroutines use, so the pool
		// starts at the value they count down from.
		var prize = GlobalData.share.GetClassicPrize(sceneId - 1);
		

		// Both fees start at zero and the pool full on every enable, so the count-up always begins
		// from the same state.
		PlayerFee = 0;
		CompetitorFee = 0;
		PrizeCount = prize;

		if (gameController.IsPlayerWin)
		{
			// player wins
			GameSoundController.share.PlayVictory();
			_titleImage.sprite = _victorySprite;
			_player._cupImage.sprite = _winCupSprite;
			_competitor._cupImage.sprite = _defeatCupSprite;
			_player._scoreText.color = _winColor;
			_competitor._scoreText.color = Color.white;
			_player._winTag.gameObject.SetActive(true);
			_player._winRect.gameObject.SetActive(true);
			_player._particle.Play();

			_competitor._winTag.gameObject.SetActive(false);
			_competitor._winRect.gameObject.SetActive(false);
			_competitor._particle.Stop();

			StartCoroutine(RefreshPlayerGold());
		}
		else
		{
			// player defeat
			GameSoundController.share.PlayDefeat();
			_titleImage.sprite = _defeatSprite;
			_player._cupImage.sprite = _defeatCupSprite;
			_competitor._cupImage.sprite = _winCupSprite;
			_player._scoreText.color = Color.white;
			_competitor._scoreText.color = _winColor;

			_player._winTag.gameObject.SetActive(false);
			_player._winRect.gameObject.SetActive(false);
			_player._particle.Stop();

			_competitor._winTag.gameObject.SetActive(true);
			_competitor._winRect.gameObject.SetActive(true);
			_competitor._particle.Play();

			StartCoroutine(RefreshCompetitorGold());
		}

		// The victory and defeat sprites are swapped above, so the image is resized to whichever
		// sprite is now set.
		_titleImage.SetNativeSize();
	}

	/// <summary>
	/// With prize = 1000, perPrize = 22: after 45 ticks the fee is 990 and the pool 10. On tick 46
	/// the fee clamps to 1000 and the pool to 0. That takes about 2.3 s after the 1 s delay.
	/// </summary>
	IEnumerator RefreshPlayerGold()
	{
		yield return new WaitForSeconds(1f);

		_prizeEffect.Play();
		_player._goldEffect.Play();

		var sceneId = GameManager.share.sceneID;
		var prize = GlobalData.share.GetClassicPrize(sceneId - 1);
		// Integer division, so the step is rounded down: 1000 / 44 gives 22.
		var perPrize = prize / 44;

		// Runs until both counters settle. The fee must sit exactly at the prize and the pool at
		// zero, and the clamps on both let the last step land on those values.
		while (PlayerFee != prize || PrizeCount != 0)
		{
			PlayerFee = Mathf.Clamp(PlayerFee + perPrize, 0, prize);
			PrizeCount -= perPrize;
			yield return new WaitForSeconds(0.05f);
		}

		// Hides the pool text once it has been emptied.
		_prizeText.gameObject.SetActive(false);
	}

	/// <summary>
	/// Same count-up as RefreshPlayerGold, but it fills the competitor's fee and plays the
	/// competitor's gold effect. With prize 440 the step is 10, so it finishes in 44 ticks.
	/// </summary>
	IEnumerator RefreshCompetitorGold()
	{
		yield return new WaitForSeconds(1f);

		_prizeEffect.Play();
		_competitor._goldEffect.Play();

		var sceneId = GameManager.share.sceneID;
		var prize = GlobalData.share.GetClassicPrize(sceneId - 1);
		var perPrize = prize / 44;

		while (CompetitorFee != prize || PrizeCount != 0)
		{
			CompetitorFee = Mathf.Clamp(CompetitorFee + perPrize, 0, prize);
			PrizeCount -= perPrize;
			yield return new WaitForSeconds(0.05f);
		}

		_prizeText.gameObject.SetActive(false);
	}

	public void BackToMainMenu()
	{
		GameSceneManager.share.GotoMainMenuScene(MenuType.Main);
	}

	/// <summary>
	/// Returns to the classic selection menu rather than restarting the match here.
	/// </summary>
	public void Replay()
	{
		GameSceneManager.share.GotoMainMenuScene(MenuType.ClassicSelect);
	}
}
