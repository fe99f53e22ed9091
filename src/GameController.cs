/*
 * Holds shared match state: ScoreSet pairs two scores, GamePlayer binds one shooter's stats to its
 * UI, and GameController is a base class whose start, relive, game-over and hoop hooks are empty
 * virtuals for subclasses. Pausing sets Time.timeScale to zero and restores the scale captured in
 * Start, while the online variants only flip the pause flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class ScoreSet{
	public int _playerScore;
	public int _competitorScore;

	public ScoreSet(int playerScore,int competitorScore){
		_playerScore = playerScore;
		_competitorScore = competitorScore;
	}
}

/// <summary>
/// Setters for score, factor, energy and bonus also push the new value to the linked Text,
/// EnergyBar or shooter, so those references must be assigned before the values are set.
/// </summary>
[Serializable]
public class GamePlayer{
	
	public ShootBase shootor;

	public Text nameText;
	public Text scoreText;
	public EnergyBar energyBar;

	private int _posIndex;

	#region for general
	private int _score;
	public int Score{
		get{ return _score;}
		set{ 
			_score = value;
			scoreText.text = _score.ToString ();
		}
	}
	#endregion

	#region for energy system
	private int _scoreFactor = 1;
	public int ScoreFactor
	{
		get { return _scoreFactor; }
		set { 
			_scoreFactor = value;
			energyBar.SetText("X" + _scoreFactor.ToString());
		}
	}
	private float _energy;
	public float Energy{
		get{ return _energy; }
		set{
			// Clamped to 0–100 and shown as a fraction, e.g. 150 becomes 100 and a full bar.
			_energy = Mathf.Clamp (value, 0, 100);
			energyBar.SetProgress (1f * _energy / 100f);
		}
	}

	private bool _energyBonus;
	public bool EnergyBonus{
		get{ return _energyBonus;		}
		set{
			_energyBonus = value;
			shootor.BallFire = _energyBonus;
			energyBar.SetStatus (_energyBonus);
		}
	}
	#endregion

	#region for hoop bonus
	public int[] hoopBonus;
	#endregion

	#region for play analysis
	public int PosIndex{
		get{ return _posIndex; }
		set{ _posIndex = value; }
	}

	private int _shots;
	public int Shots{
		get{ return _shots; }
		set{ _shots = value; }
	}

	private int _goals;
	public int Goals{
		get{ return _goals; }
		set{ _goals = value; }
	}
		
	private int _clearGoals;
	public int ClearGoals{
		get{ return _clearGoals; }
		set{ _clearGoals = value; }
	}
		
	private int _hoopGoals;
	public int HoopGoals{
		get{ return _hoopGoals; }
		set{ _hoopGoals = value; }
	}
		
	private int _maxCombs;
	public int MaxCombs{
		get{ return _maxCombs; }
		set{ _maxCombs = value; }
	}
		
	private int _clearCombs;
	public int ClearCombs{
		get{ return _clearCombs; }
		set{ _clearCombs = value; }
	}

	/// <summary>
	/// Sum of all hoopBonus entries.
	/// </summary>
	public int HoopBonusCount{
		get{ 
			int ret = 0;
			foreach (int a in hoopBonus) {
				ret += a;
			}
			return ret;
		}
	}
	#endregion
		
	public void InitBall(){
		shootor.Init ();
	}
		
	public void ResetBallPos(){
		shootor.ResetPos ();
	}

	public void ResetBallPos(ShootPoint pos,PositionDirection dir){
		shootor.ResetPos (pos,dir);
	}

	/// <summary>
	/// Competitor shooters face right, all others face left.
	/// </summary>
	public void ResetBallPos(ShootPoint pos){
		if (shootor.SType == ShootorType.COMPETITOR) {
			shootor.ResetPos (pos, PositionDirection.RIGHT);
		} else {
			shootor.ResetPos (pos, PositionDirection.LEFT);
		}
	}

	/// <summary>
	/// Goes through the setters so the UI and shooter are reset as well.
	/// </summary>
	public void Reset(){
		Score = 0;
		ScoreFactor = 1;
		Energy = 0;
		EnergyBonus = false;
		Shots = 0;
		Goals = 0;
		ClearGoals = 0;
		HoopGoals = 0;
		MaxCombs = 0;
		ClearCombs = 0;
		for (int i = 0; i < hoopBonus.Length; i++) {
			hoopBonus[i] = 0;
		}
		ClearBalls ();
	}

	public void ClearBalls(){
		shootor.ClearBalls ();
	}
}

public class GameController : MonoBehaviour {
	
	public static GameController share;
	/// <summary>
	/// Initialised to a no-op, so invoking it with no subscribers does nothing.
	/// </summary>
	public static Action<bool> EventGameStart = (a) => {
		
	};
	
	public GameModel _gameModel;
	public int _hoopBonusCond;
	public GameObject _bonusActiveTip;
	public GameObject _bonusGetTip;

	private float _timeScale;
	protected bool _isGameStart;
	protected bool _isTimeOut;
	public bool IsPause{get{ return _isPause; }}
	protected int _combs;
	protected bool _isPause;
	protected int _videoReliveTimes;

	protected void Start(){
		// Captured once so Resume can restore it after Pause zeroes it.
		_timeScale = Time.timeScale;
	}

	public bool IsGameStarted(){
		return _isGameStart;
	}

	/// <summary>
	/// True after a single video relive.
	/// </summary>
	public bool IsVideoReliveMax(){
		if (_videoReliveTimes >= 1) {
			return true;
		}
		return false;
	}

	public bool IsTimeOut(){
		return _isTimeOut;
	}

	public virtual void ResetHoopBonusCondition(){
		// Integer Range excludes the upper bound, so the condition is 3, 4 or 5.
		_hoopBonusCond = UnityEngine.Random.Range (3, 6);
	}

	public virtual void HoopHide(){
		
	}

	public virtual void StartGame (){
		
	}

	public virtual void Relive (int extra, bool isVideo = false){
		
	}

	public virtual void GameOver (){
		
	}

	public void Pause(){
		_isPause = true;
		Time.timeScale = 0f;
	}

	public void Resume(){
		_isPause = false;
		Time.timeScale = _timeScale;
	}

	/// <summary>
	/// Marks the game paused without stopping time.
	/// </summary>
	public void OnlinePause(){
		_isPause = true;
	}

	public void OnlineResume(){
		_isPause = false;
	}
}
