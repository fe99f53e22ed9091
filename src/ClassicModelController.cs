/*
 * Runs one timed match on the classic game time, counting down straight from Start; at game over a
 * player win earns the coin prize for the current scene, and the score panel shows both scores.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class ClassicModelController : MultiModelController {
	public Animator _overMenu;

	void OnEnable(){
		base.OnEnable();
	}
	void OnDisable(){
		base.OnDisable();
	}
	void Awake(){
		GameController.share = this;
	}
	// Use this for initialization
	void Start () {
		base._gameModel = GameModel.TIME;
		base.Start ();
		this._gameTime = GlobalData.share.GetCurrentClassicGameTime();
		this.InitData();
		this.Play ();
	}

	protected override void OnGoal(GoalType type, GamePlayer player){
		base.OnGoal(type, player);
	}

	protected override void OnGameOver(){
		if (this._player.Score > this._competitor.Score) {
			this._isPlayerWin = true;
			// The prize table is read from index 0, so scene 1 reads entry 0.
			GlobalData.share.AddUserMoney(MoneyType.Coin,GlobalData.share.GetClassicPrize(GameManager.share.sceneID - 1));
		} else {
			this._isPlayerWin = false;
		}
		this._scorePanel.GetComponent<ScorePanel>().SetScore(this._player.Score,this._competitor.Score);
		this._menuManager.OpenPanel (this._scorePanel);
	}


}
