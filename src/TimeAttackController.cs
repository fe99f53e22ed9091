/*
 * Plain timed mode: the ball is reset after each goal or miss until the clock runs out, and a shot
 * still in flight at that moment ends the round when it lands. Instead of ending at once,
 * TimeOutDoSomething opens _extraMenu. From there Relive continues with extra seconds, while
 * GameOver settles the level, task or free play.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeAttackController : SingleModelController {
    private void Awake() {
        GameController.share = this;
    }

    private void OnEnable() {
        base.OnEnable();
    }

    private void OnDisable() {
        base.OnDisable();
    }

    // Use this for initialization
    private new void Start() {
        base.Start();

        _gameModel = GameModel.TIME;
        HoopCore.share.SetPercent(75, 0, 25);
        StartGame();
    }

    public override void StartGame() {
        // LeftTime is read from _gameTime after base.StartGame, so a level's limitTime applies.
        base.StartGame();
        LeftTime = _gameTime;
        _rewardCond.ResetCond();
        _player.Reset();
        _player.ResetBallPos();
        Play();
    }

    public override void Relive(int extra, bool isVideo = false) {
        // Relive restores only time, clears balls and restarts the countdown; score and streaks
        // carry over.
        base.Relive(extra, isVideo);
        _isTimeOut = false;
        LeftTime = extra;

        _player.ClearBalls();
        _player.ResetBallPos();
        Play();
    }

    public override void OnGoal(GoalType type) {
        base.OnGoal(type);
        if (_isTimeOut) {
            TimeOut();
        } else {
            _player.ResetBallPos();
        }
    }

    public override void OnFail() {
        if (_isTimeOut) {
            TimeOut();
        } else {
            _player.ResetBallPos();
        }
    }

    public override void TimeOutDoSomething() {
        _isTimeOut = true;
        _menuManager.OpenSubPanel(_extraMenu);
    }

    public override void GameOver() {
        base.GameOver();

        if (_isLevelMode) {
            if (!_isLevelFinished) {
                LevelFailed(true);
            }
        } else if (_isTaskMode) {
            if (!_isTaskFinished) {
                TaskFailed();
            }
        } else {
            // Free play pays the reward computed from this round's score.
            GlobalData.share.AddUserMoney(MoneyType.Coin, GetReward());
            _menuManager.OpenPanel(_gameOverMenu);
            _isTimeOut = true;
        }
    }
}
