/*
 * Three-point mode: 25 timed shots, five from each of five points, with the ball placed at the
 * current point after every goal or miss. BallShoot counts shots and moves to the next point after
 * every fifth shot. After the 25th shot, _ballClear makes the next goal or miss call TimeOut, as
 * running out of time does. TimeOutDoSomething then goes straight to GameOver.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThreePointController : SingleModelController {
    /// <summary>
    /// At least five points are needed. _pointIndex reaches 5 only after the last shot, when the
    /// round ends instead of placing the ball.
    /// </summary>
    public ShootPoint[] _shootPoints;

    public GameObject ballPanel;
    public Text ballText;

    private int _pointIndex;
    private int _ballShoot; // total is 5
    private bool _ballClear;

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
        // Time-based play and the hoop bonus odds are set before the first StartGame.
        HoopCore.share.SetPercent(75, 0, 25);
        StartGame();

        ballPanel.SetActive(true);
        UpdateBallText();
    }

    private void UpdateBallText() {
        int total = 25;
        // Balls left are 25 minus the shots taken: 3 shots at point 2 leave 25 - (3 + 10) = 12,
        // shown as 12 / 25. The text turns red at 5 or fewer and is not set back here.
        int result = total - (_ballShoot + 5 * _pointIndex);
        ballText.text = string.Empty + result + " / " + total;
        if (result <= 5) {
            ballText.color = Color.red;
        }
    }

    public override void StartGame() {
        base.StartGame();

        LeftTime = _gameTime;
        _pointIndex = 0;
        _ballShoot = 0;
        _ballClear = false;
        _rewardCond.ResetCond();

        _player.Reset();
        _player.ResetBallPos(_shootPoints[_pointIndex], PositionDirection.CENTER);

        Play();
    }

    public override void Relive(int extra, bool isVideo = false) {
        // A relive keeps shot progress: only the time is restored, to extra seconds, and the ball
        // returns to the current point.
        base.Relive(extra, isVideo);
        _isTimeOut = false;
        LeftTime = extra;

        _player.ClearBalls();
        _player.ResetBallPos(_shootPoints[_pointIndex], PositionDirection.CENTER);
        Play();
    }

    public override void OnGoal(GoalType type) {
        base.OnGoal(type);

        if (_isTimeOut || _ballClear) {
            TimeOut();
        } else {
            _player.ResetBallPos(_shootPoints[_pointIndex], PositionDirection.CENTER);
        }
    }

    public override void OnFail() {
        if (_isTimeOut || _ballClear) {
            TimeOut();
        } else {
            _player.ResetBallPos(_shootPoints[_pointIndex], PositionDirection.CENTER);
        }
    }

    public override void BallShoot() {
        base.BallShoot();

        // The text updates before the rollover, so the fifth shot at a point and the move to the
        // next point show the same count.
        _ballShoot++;

        UpdateBallText();
        if (_ballShoot == 5) {
            _ballShoot = 0;
            _pointIndex++;
            if (_pointIndex == 5) {
                _ballClear = true;
            }
        }
    }

    public override void TimeOutDoSomething() {
        _isTimeOut = true;
        GameOver();
    }

    public override void GameOver() {

        // base.GameOver saves a new high score before this mode chooses between level failure,
        // task failure and the coin reward.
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
            GlobalData.share.AddUserMoney(MoneyType.Coin, GetReward());
            _menuManager.OpenPanel(_gameOverMenu);
            _isTimeOut = true;
        }
    }
}
