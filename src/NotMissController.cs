/*
 * Runs a shooting mode limited by ball count, with the hoop percentages set to 100, 0, 0. A game
 * starts with _ballCount balls, and goals keep the count while each miss spends one. At zero,
 * TimeOut leads to the extra menu, and Relive sets a new count and resumes. GameOver sends level
 * and task runs to their failure handling and otherwise pays coins and opens the game-over menu.
 */
using UnityEngine;

public class NotMissController : SingleModelController {


    void Awake() {
        // Points the static GameController.share at this instance when it wakes.
        GameController.share = this;
    }

    void OnEnable() {
        base.OnEnable();
    }

    void OnDisable() {
        base.OnDisable();
    }

    // Use this for initialization
    void Start () {

        base.Start();

        _gameModel = GameModel.COUNT;

        HoopCore.share.SetPercent(100,0,0);

        StartGame();
	}

    public override void StartGame() {
        base.StartGame();
        LeftBall = _ballCount;

        // Zeroes the tally that GetReward reads when the game ends.
        _rewardCond.ResetCond();

        _player.Reset();
        _player.ResetBallPos();
        Play();
    }

    public override void Relive(int extra,bool isVideo = false) {
        base.Relive(extra, isVideo);

        _isTimeOut = false;
        // Sets the ball count to the relive amount; this only happens after the count has run out.
        LeftBall = extra;

        _player.ClearBalls();
        _player.ResetBallPos();
        Play();
    }
    
    public override void OnGoal(GoalType type) {
        base.OnGoal(type);

        _player.ResetBallPos();
    }

    public override void OnFail() {

        LeftBall--;

        // Read after the decrement, so with 3 balls the third miss reaches 0 and ends the round.
        if (_leftBall == 0) {
            TimeOut();
        }
        else {
            _player.ResetBallPos();
        }
    }

    public override void BallShoot() {
        base.BallShoot();
    }

    public override void TimeOutDoSomething() {
        _isTimeOut = true;
        _menuManager.OpenSubPanel(_extraMenu);
    }

    public override void GameOver() {
        base.GameOver();

        // Level and task runs return early through their own failure handling, with no coin payout
        // or game-over menu.
        if (_isLevelMode) {
            if (!_isLevelFinished) {
                LevelFailed(true);
            }
            return;
        }

        if (_isTaskMode) {
            if (!_isTaskFinished) {
                TaskFailed();
            }
            return;
        }


        GlobalData.share.AddUserMoney(MoneyType.Coin, GetReward());

        _menuManager.OpenPanel(_gameOverMenu);

        _isTimeOut = true;
    }
}
