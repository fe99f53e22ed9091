/*
 * Runs a shooting mode limited by ball count. StartGame hands out _ballCount balls and starts
 * play. A goal keeps the count and a miss spends one ball. At zero, TimeOut is called, and
 * TimeOutDoSomething opens the extra menu. Relive refills the count from its extra argument and
 * resumes. GameOver either takes the level or task failure path or pays coins and shows the
 * game-over menu.
 */
using UnityEngine;

public class ArcadeController : SingleModelController {


    void Awake() {
        // Points the static GameController.share at this instance as soon as the object wakes.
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

        // Selects the count-based game model before the first StartGame runs.
        _gameModel = GameModel.COUNT;

        HoopCore.share.SetPercent(75,25,0);

        StartGame();
	}

    public override void StartGame() {
        base.StartGame();
        LeftBall = _ballCount;

        // Clears the goal and score tally that GetReward reads at the end, so a new game starts at
        // zero reward.
        _rewardCond.ResetCond();

        _player.Reset();
        _player.ResetBallPos();
        Play();
    }

    public override void Relive(int extra,bool isVideo = false) {
        base.Relive(extra, isVideo);

        _isTimeOut = false;
        // The count is set to the relive amount, not added to it, because a relive only happens
        // after the count has reached zero.
        LeftBall = extra;

        _player.ClearBalls();
        _player.ResetBallPos();
        Play();
    }
    
    public override void OnGoal(GoalType type) {
        base.OnGoal(type);

        // A goal costs nothing, so only the ball position is reset.
        _player.ResetBallPos();
    }

    public override void OnFail() {

        LeftBall --;

        // Checked after the decrement. With _ballCount 3, the third miss takes the count to 0 and
        // ends the round instead of resetting the ball.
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

        // Level and task runs end through their own failure handling and return early, so they get
        // neither the coin payout nor the game-over menu.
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


        GlobalData.share.AddUserMoney(MoneyType.Coin,GetReward());
        _menuManager.OpenPanel(_gameOverMenu);
        _isTimeOut = true;
    }
}
