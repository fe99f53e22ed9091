/*
 * Plays a tournament match as a series of timed sets against one competitor, until either side
 * reaches two set wins. Start loads the tournament game time and both names, then NextRound bumps
 * Round, resets both players through InitData and opens the round panel. When the base timer ends
 * a set with unequal scores, OnGameOver stores the set score, counts the win and flies a cup into
 * the winner's slot. ActionComplete then marks that slot, and RoundOver, one second later, either
 * opens the over panel or starts the next set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class ChampionshipsController : MultiModelController {

	public Animator	 _overPanel;
	public Animator _roundPanel;
	public Text	_roundText;
	/// <summary>
	/// Starts at 0, so the first NextRound makes it 1; Round - 1 then indexes _scoreSets and both
	/// cup arrays, which need one entry per set played.
	/// </summary>
	private int _round;

	public Sprite _winCup;
	public Image[] _playerCups;
	public Image[] _competitorCups;
	public Image _actionCup;

	public ParticleSystem _cupEffect;
	
	public ScoreSet[] _scoreSets;
	/// <summary>
	/// The setter also relabels the round text, so the second set reads SET 2.
	/// </summary>
	public int Round{
		get{
			return this._round;
		}
		set{
			this._round = value;
			this._roundText.text = "SET " + this._round.ToString();
		}
	}
	private int _playerWinTimes;
	private int _competitorWinTimes;

	void Awake(){
		GameController.share = this;
	}
	void OnEnable(){
		base.OnEnable();
	}
	void OnDisable(){
		base.OnDisable();
	}
	// Use this for initialization
	void Start () {
		base._gameModel = GameModel.TIME;
		base.Start ();
		this._gameTime = GlobalData.share.GetCurrentTouramentGameTime();
		this._player.nameText.text = CSMatchCore.share.Player.name;
		this._competitor.nameText.text = CSMatchCore.share.Competitor.name;
		NextRound();
	}

	private void NextRound(){
		this.Round++;
		this.InitData();
		this._menuManager.OpenPanel(this._roundPanel);

	}
				
	protected override void OnGoal(GoalType type, GamePlayer player){
		base.OnGoal(type, player);
	}
	
	/// <summary>
	/// The base reaches this only once scores differ, since a tie at timeout goes to overtime, so
	/// the else branch is a competitor win.
	/// </summary>
	protected override void OnGameOver(){
		this._scoreSets[this.Round - 1]._playerScore = this._player.Score;
		this._scoreSets[this.Round - 1]._competitorScore = this._competitor.Score;
		if (this._player.Score > this._competitor.Score) {
			this._playerWinTimes++;
			this.CupAction (this._playerCups [this.Round - 1]);
		} else {
			this._competitorWinTimes++;
			this.CupAction (this._competitorCups [this.Round - 1]);
		}

	}

	void CupAction(Image targetImage){
		this._actionCup.rectTransform.localPosition = new Vector3 (0, 0, -75);
		this._actionCup.rectTransform.localScale = Vector3.zero;
		this._actionCup.gameObject.SetActive (true);
		// The target slot's world position is turned into the flying cup's parent space, so the
		// local move and the effect both land on that slot.
		Vector3 imagePos = this._actionCup.transform.parent.InverseTransformPoint(targetImage.transform.position);

		Vector3 cupEffectPos = this._cupEffect.transform.localPosition;
		cupEffectPos.x = imagePos.x;
		cupEffectPos.y = imagePos.y;
		this._cupEffect.transform.localPosition = cupEffectPos;



		float beginTime = 0.3f;
		float moveUpTime = 0.7f;
		float moveBackTime = 0.3f;
		float rotateBackTime = 0.15f;
		float rotateTime = 0.15f;

		// The steps run back to back: a 0.3 s pop-in with fade, a 0.7 s rise to the centre, a 0.3
		// s shrink into the slot, then a 0.15 s tilt and a 0.15 s return, 1.6 s in all.
		Tween leftTween = this._actionCup.rectTransform.DOScale (new Vector3 (0.8f, 0.8f, 0.8f), beginTime).SetEase (Ease.OutBack);

		Color beginColor = this._actionCup.color;
		beginColor.a = 0.1f;
		this._actionCup.color = beginColor;

		Tween fadeInTween = _actionCup.DOFade (1f, beginTime).SetEase (Ease.InQuad);


		Tween moveUpTween = this._actionCup.rectTransform.DOLocalMove(Vector3.zero, moveUpTime).SetEase(Ease.OutQuad);
		Tween moveUpScaleTween = this._actionCup.rectTransform.DOScale (1f, moveUpTime).SetEase (Ease.OutQuad);

		Tween moveBackTween = this._actionCup.rectTransform.DOLocalMove(imagePos, moveBackTime).SetEase(Ease.InQuad);

		// Shrinks the cup to the slot's size: a 60-wide slot and a 120-wide cup give an x scale of
		// 0.5.
		Vector3 moveBackScale = Vector3.one;
		moveBackScale.x = targetImage.rectTransform.rect.width / this._actionCup.rectTransform.rect.width;
		moveBackScale.y = targetImage.rectTransform.rect.height / this._actionCup.rectTransform.rect.height;


 		Tween moveBackScaleTween = this._actionCup.rectTransform.DOScale (moveBackScale, moveBackTime).SetEase (Ease.InQuad);

		Tween leftRotateTween = this._actionCup.rectTransform.DORotate (new Vector3 (0, 0, -30), rotateBackTime,RotateMode.Fast).SetEase (Ease.Linear);
		Tween rightRotateTween = this._actionCup.rectTransform.DORotate (new Vector3 (0, 0, 0), rotateTime,RotateMode.Fast).SetEase (Ease.Linear);

		Sequence mySequence =  DOTween.Sequence (); 
		mySequence.Append (leftTween);
		mySequence.Join (fadeInTween);
		mySequence.Append (moveUpTween);
		mySequence.Join (moveUpScaleTween);
		mySequence.Append (moveBackTween);
		mySequence.Join (moveBackScaleTween);
		mySequence.Append (leftRotateTween);
		mySequence.Append (rightRotateTween);
		mySequence.OnComplete (ActionComplete);
		mySequence.SetAutoKill ();
	}

	void ActionComplete(){
		this._actionCup.gameObject.SetActive (false);
		this._cupEffect.Play ();
		// Scores still hold the finished set, since InitData runs only in the next NextRound, so
		// this picks the same winner as OnGameOver.
		if (this._player.Score > this._competitor.Score) {
			this._playerCups [this.Round - 1].sprite =  this._winCup;
		} else {
			this._competitorCups [this.Round - 1].sprite = this._winCup;
		}
		StartCoroutine (RoundOver ());
	}

	IEnumerator RoundOver(){
		yield return new WaitForSeconds (1f);
		if (this._playerWinTimes == 2 || this._competitorWinTimes == 2) {
			Debug.Log ("游戏结束");
			GameController.EventGameStart (false);
			if (this._playerWinTimes == 2) {
				GameSoundController.share.PlayVictory();
				this._isPlayerWin = true;
			} else {
				GameSoundController.share.PlayDefeat();
			}
			this._menuManager.OpenPanel (this._overPanel);
		} else {
			Debug.Log ("下一轮");
			GameSoundController.share.PlayRest();
			NextRound ();
		}
	}



}
