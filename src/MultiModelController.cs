/*
 * Drives a timed two-player shooting match shared by the mode subclasses. Enable and disable hook
 * and unhook the shot and hoop bonus events; Start spawns both shooters, InitData resets scores
 * and ball spots, and Play counts 3 down to StartGame, whose timer lowers LeftTime once a second.
 * Goals add points scaled by energy and the hoop bonus, and each goal or miss puts the ball back
 * at a shoot point. At zero, TimeOut waits for any ball in flight, plays 10 seconds of overtime on
 * a tie, or else calls the virtual OnGameOver after 1.5 seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class MultiModelController : GameController {
	public GamePlayer _player;
	public GamePlayer _competitor;
	public int _gameTime = 45;
	public Text _timeText;
	public Image _timeImage;
	public Text _countDownText;
	public ShootPoint[] _shootPoints;
	public PanelManager _menuManager;
	public Animator	_mainMenu;
	public Animator _waitingPanel;
	public Animator _scorePanel;
	public PlusScoreText _playerPlusScore;
	public PlusScoreText _competitorPlusScore;

	/// <summary>
	/// Per-goal energy gain and per-tick drain scale; with 10 the drain is 1 per 0.1 s tick, about
	/// 10 a second.
	/// </summary>
	public int _energyIncreaseAmp = 40;
	public int _energyDecreaseAmp = 10;

	/// <summary>
	/// Shots taken by each side since the hoop bonus last hid, compared with _hoopBonusCond in
	/// BallOnShoot.
	/// </summary>
	protected int _playerShoot;
	protected int _competitorShoot;

	protected bool _isPlayerWin;

	public bool IsPlayerWin{
		get{
			return this._isPlayerWin;
		}
	}

	private float _energyUpdateTime = 0f;

	#region Game Data
	protected int _leftTime;
	protected int LeftTime{
		get{
			return this._leftTime;
		}
		set{
			this._leftTime = value;
			if ( this._timeText != null) {
				this._timeText.text = _leftTime.ToString ();
			}
			if (this._timeImage != null) {
				// The bar shows the share of time left: 30 of 45 fills 0.67, and in overtime 10 of
				// 45 fills about 0.22.
				this._timeImage.fillAmount = (float)this._leftTime / (float)this._gameTime;
			}
		}
	}
	#endregion


	#region Event
	protected void OnEnable () {
		ShootBase.EventOnGoal += BallOnGoal;
		ShootBase.EventOnFail += BallOnFail;
		ShootBase.EventShoot += BallOnShoot;
		HoopCore.EventBonusShow += HoopBonusShow;
	}

	protected void OnDisable () {
		ShootBase.EventOnGoal -= BallOnGoal;
		ShootBase.EventOnFail -= BallOnFail;
		ShootBase.EventShoot -= BallOnShoot;
		HoopCore.EventBonusShow -= HoopBonusShow;
	}
	#endregion

	#region Control Method
	protected void Start(){
		base.Start();

		//生成双方篮球贩子
		GameObject player = Instantiate(Resources.Load("Prefabs/Player",typeof(GameObject))) as GameObject;
		this._player.shootor = player.GetComponent<ShootBase>();
		this._player.shootor.transform.position = HoopCore.share.PlayerPosition;

		GameObject competitor = Instantiate(Resources.Load("Prefabs/Competitor",typeof(GameObject))) as GameObject;
		this._competitor.shootor = competitor.GetComponent<ShootBase>();
		this._competitor.shootor.transform.position = HoopCore.share.PlayerPosition;

		this._player.InitBall();
		this._competitor.InitBall();
		ResetHoopBonusCondition();

	}	
	#endregion
	void Update(){
		this.EnergyUpdate ();
	}
	private void EnergyUpdate(){
		// Builds up frame time and acts only once 0.1 s has gathered, so the drain runs about ten
		// times a second at any frame rate.
		if (this._energyUpdateTime < 0.1f) {
			this._energyUpdateTime += Time.deltaTime;
			return;
		} else {
			this._energyUpdateTime = 0f;
		}


		if (this._player.Energy > 0) {
			this._player.Energy -= 0.1f * this._energyDecreaseAmp;
			// The bonus ends only when Energy reads exactly 0 after the drain, and scoring then
			// returns to a factor of 1.
			if (this._player.Energy == 0) {
				this._player.ScoreFactor = 1;
				this._player.EnergyBonus = false;
			}
		}
		if (this._competitor.Energy > 0) {
			this._competitor.Energy -= 0.1f * this._energyDecreaseAmp;
			if ( this._competitor.Energy == 0 ) {
				this._competitor.ScoreFactor = 1;
				this._competitor.EnergyBonus = false;
			}
		}
	}
	public void InitData(){
		// Raises the start event with false so play stays stopped until StartGame raises it with
		// true.
		GameController.EventGameStart (false);
		LeftTime = _gameTime;
		this._isTimeOut = false;
		this._player.Score = 0;
		this._competitor.Score = 0;
		this._player.PosIndex = 0;
		this._competitor.PosIndex = 0;
		this._player.Energy = 0;
		this._competitor.Energy = 0;
		this._player.EnergyBonus = false;
		this._competitor.EnergyBonus = false;
		this._player.ScoreFactor = 1;
		this._competitor.ScoreFactor = 1;
		// PosIndex is 0 here, so both balls go back to the first shoot point, the player's with
		// the RIGHT direction.
		this._player.ResetBallPos (this._shootPoints[this._player.PosIndex], PositionDirection.RIGHT);
		this._competitor.ResetBallPos (this._shootPoints [this._competitor.PosIndex]);
	}

	public void Play(){
		this._menuManager.OpenPanel (this._mainMenu);
		StartCoroutine (CountDown());
	}
	IEnumerator CountDown(){
		yield return new WaitForEndOfFrame ();
		GameSoundController.share.PlayBegin ();
		this._countDownText.gameObject.SetActive (true);
		int time = 3;
		while (true) {
			GameSoundController.share.PlayCountDown ();
			this._countDownText.text = time.ToString ();
			time--;
			// WaitForSeconds runs on scaled time, so waiting Time.timeScale seconds spaces the
			// digits about one real second apart; the text shows 3, 2, 1, then StartGame runs.
			yield return new WaitForSeconds (Time.timeScale);
			if (time == 0) {
				this._countDownText.gameObject.SetActive (false);
				StartGame ();
				yield break;
			}
		}
	}

	#region Game Logic
	public override void StartGame(){
		GameController.EventGameStart (true);
		StartCoroutine (GameTimer());
	}

	IEnumerator GameTimer(){
		while (true) {
			yield return new WaitForSeconds (1f);
			LeftTime--;
			// The alert plays for each of the last five seconds, including zero.
			if ( LeftTime <= 5 ) {
				GameSoundController.share.PlayTimeAlert();
			}
			if (LeftTime == 0) {
				GameSoundController.share.PlayEnd();
				this._isTimeOut = true;
				TimeOut ();
				yield break;
			}
		}
	}

	protected void TimeOut(){
		// With a ball still in flight the result waits; BallOnGoal and BallOnFail call TimeOut
		// again while _isTimeOut is set, so the match is settled once the ball lands.
		if (this._competitor.shootor.BallIsShooting || this._player.shootor.BallIsShooting) {
			this._menuManager.OpenSubPanel (this._waitingPanel);
			return;
		} else if(this._waitingPanel.gameObject.activeSelf){
			this._menuManager.CloseSubPanel (this._waitingPanel);
		}

		if (this._player.Score == this._competitor.Score) {
			Debug.Log ("加时赛");
			// On a tie, 10 more seconds are played with shoot points kept, under a fresh GameTimer
			// from StartGame.
			this.LeftTime = 10;
			this._isTimeOut = false;
			this._player.ResetBallPos (this._shootPoints[this._player.PosIndex]);
			this._competitor.ResetBallPos (this._shootPoints [this._competitor.PosIndex]);
			this.StartGame ();
			return;
		}

		StartCoroutine (TimeOutWait());
	}



	IEnumerator TimeOutWait(){
		yield return new WaitForSeconds (1.5f);
		OnGameOver();
	}

	protected virtual void OnGoal(GoalType type,GamePlayer player){
		int score = 0;

		if (type == GoalType.CLEAR) {
			// A clear shot at factor 2 gives 6; a hoop goal with a shown score bonus of 3 at
			// factor 2 gives (2 + 3) * 2 = 10.
			score = 3 * player.ScoreFactor;
		} else if (type == GoalType.HOOP) {
			HoopCore hoop = HoopCore.share;
			if (hoop.IsBonusShow) {
				if (hoop.BonusType == HoopBonusType.SCORE) {
					score = (2 + HoopCore.share.BonusValue) * player.ScoreFactor;
				} else {
					// A shown bonus of another type leaves the hoop goal its plain 2.
					score = 2 * player.ScoreFactor;
				}
				if (player == this._player) {
						this._bonusGetTip.SetActive (true);
				}
				hoop.HideBonus ();
			} else {
				score = 2 * player.ScoreFactor;
			}
		} else {
			score = 2 * player.ScoreFactor;
		}

		// Energy gathers only while the bonus is off, and the factor of 2 is set only when Energy
		// equals exactly 100 right after the add, as with 60 + 40.
		if (!player.EnergyBonus) {
			player.Energy += this._energyIncreaseAmp;
			if (player.Energy == 100f) {
				player.ScoreFactor = 2;
				player.EnergyBonus = true;
				if (player == this._player) {
					GameSoundController.share.PlayComboFire ();
				}
			}
		}

		player.Score += score;
		if (player == this._player) {
			string strType = string.Empty;
			if (type == GoalType.CLEAR) {
				strType = "PERFECT SHOT!";
			}
			this._playerPlusScore.SetDesc (strType, (int)type);
			this._playerPlusScore.SetScore ("+" + score.ToString () + " pts!", (int)type);
			this._playerPlusScore.gameObject.SetActive (true);
		} else {
			this._competitorPlusScore.SetScore ("+" + score.ToString () + " pts!", (int)type);
			this._competitorPlusScore.gameObject.SetActive (true);

		} 
	}

	void BallOnGoal(GoalType type, ShootBase shootor){
		// Any shooter that is not the player's counts as the competitor.
		GamePlayer player = shootor == this._player.shootor ? this._player : this._competitor;
		this.OnGoal(type,player);
		player.PosIndex++;
		// Goals step through the shoot points: with five points, a goal from index 4 wraps to 0. A
		// miss keeps the same point.
		if (player.PosIndex > this._shootPoints.Length - 1) {
			player.PosIndex = 0;
		}
		if (this._isTimeOut) {
			this.TimeOut ();
		}
		player.ResetBallPos (this._shootPoints[player.PosIndex]);

	}

	protected virtual void OnFail(GamePlayer player){
	}

	void BallOnFail(ShootBase shootor){
		GamePlayer player = shootor == this._player.shootor ? this._player : this._competitor;
		this.OnFail (player);
		if (this._isTimeOut) {
			this.TimeOut ();
		}
		player.ResetBallPos (this._shootPoints[player.PosIndex]);

	}

	void BallOnShoot(ShootBase shootor){
		int shoots = 0;
		if (shootor == this._player.shootor) {
			shoots = ++this._playerShoot;
		} else {
			shoots = ++this._competitorShoot;
		}
		// The bonus shows when either side's count equals _hoopBonusCond exactly and none is
		// shown; counts reset only in HoopHide, so counts past the condition don't show it again.
		if (!HoopCore.share.IsBonusShow && shoots == this._hoopBonusCond) {
			HoopCore.share.ShowBonus ();
		}
	}

	public override void HoopHide(){
		this._playerShoot = 0;
		this._competitorShoot = 0;
		this.ResetHoopBonusCondition ();
	}

	protected virtual void OnGameOver(){

	}

	/// <summary>
	/// A hide event clears both shot counts through HoopHide, so a new bonus count begins.
	/// </summary>
	void HoopBonusShow(bool isShow){
		if (isShow) {
			this._bonusActiveTip.SetActive (true);
			GameSoundController.share.HoopBonusShow();
		} else {
			HoopHide();
		}
		

	}
	#endregion
}
