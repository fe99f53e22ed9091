/*
 * Runs a free-throw mode limited by ball count. Every reset puts the ball at the same fixed shoot
 * point facing center instead of the default position. StartGame hands out _ballCount balls, a
 * miss spends one, and at zero TimeOut leads to the extra menu. Relive sets a new ball count and
 * resumes. GameOver routes level and task runs to their failure handling and otherwise pays coins
 * and shows the game-over menu.
 */
using UnityEngine;

public class FreeThrowController : SingleModelController {

    /// <summary>
    /// The only spot the ball is placed at in this mode. StartGame, Relive, goals and misses all
    /// reset to it with PositionDirection.CENTER.
    /// </summary>
    public ShootPoint _fixPoint;

    void Awake() {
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

        HoopCore.share.SetPercent(75,25,0);

        StartGame();
    }

    public override void StartGame() {
        base.StartGame();
        // Each game starts with the configured number of balls; only misses spend them.
        LeftBall = _ballCount;

        _rewardCond.ResetCond();

        _player.Reset();
        _player.ResetBallPos(_fixPoint, PositionDirection.CENTER);
        Play();
    }

    public override void Relive(int extra,bool isVideo = false) {
        base.Relive(extra, isVideo);

        _isTimeOut = false;
        // Replaces the count instead of adding to it, since a relive follows the count reaching
        // zero.
        LeftBall = extra;

        _player.ClearBalls();
        _player.ResetBallPos(_fixPoint,PositionDirection.CENTER);
        Play();
    }
    
    public override void OnGoal(GoalType type) {
        base.OnGoal(type);

        _player.ResetBallPos(_fixPoint, PositionDirection.CENTER);
    }

    public override void OnFail() {

        LeftBall --;

        // Read after the decrement, so with 5 balls the fifth miss reaches 0 and calls TimeOut
        // instead of placing a new ball.
        if (LeftBall == 0) {
            TimeOut();
        }
        else {
            _player.ResetBallPos(_fixPoint,PositionDirection.CENTER);
        }
    }

    public override void BallShoot() {
        base.BallShoot();
    }

    public override void TimeOutDoSomething() { 
        _menuManager.OpenSubPanel(_extraMenu);
    }

    public override void GameOver() {
        base.GameOver();

        // Level and task runs leave through their failure handling and return before the coin
        // payout and game-over menu.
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
