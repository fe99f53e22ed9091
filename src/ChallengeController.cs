/*
 * Runs a timed, multi-level challenge whose progress is saved at checkpoints. StartGame loads the
 * saved level and score, sets the next level's target and opens the challenge menu without
 * starting play. StartLevel, reached through NextLevel, RetryLevel and Relive, resets the clock
 * and begins shooting. When time is up, TimeOutDoSomething compares the score with the target. It
 * marks SUCCESS, pays coins and sometimes saves progress, or it marks FAILED. Then it reopens the
 * challenge menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengeController : SingleModelController {

    /// <summary>
    /// Target scores for the first levels, read 1-based by GetTarget. Levels past the table grow
    /// linearly from its last entry.
    /// </summary>
    public int[] _challengeLevelScores;

	public Animator _challengeMenu;

	public Text _targetText;

	private int _targetScore;

    /// <summary>
    /// Write-only, so setting the target also refreshes the on-screen target text.
    /// </summary>
    private int TargetScore {
        set {
            _targetScore = value;
			_targetText.text = _targetScore.ToString();
        }
    }

    public int _currentLevel;

    public ChallengeProgress _progress;

	public ChallengeState _state;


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

		_gameModel = GameModel.TIME;

        // Holds the saved checkpoint. Its level is the last level completed and its score is the
        // running score at that point.
        _progress = GlobalData.share.GetChallengeProgress();

        HoopCore.share.SetPercent(75,0,25);
	
        StartGame();
	}


	public override void StartGame() {
        base.StartGame();
        _menuManager.CloseCurrent();

        // A saved level of 0 means there is no checkpoint, so the menu shows a new run instead of
        // a continue.
        if (_progress.level == 0) {
            _state = ChallengeState.NEW;
        }
        else {
            _state = ChallengeState.CONTINUE;
        }

        // Play resumes one level after the checkpoint with its saved score. A checkpoint at level
        // 4 with 900 points starts level 5 at 900.
        _currentLevel = _progress.level + 1;
        _player.Score = _progress.score;

        TargetScore = GetTarget(_currentLevel);

        // Only the menu opens here; the clock and shooting begin once StartLevel is called.
        _menuManager.OpenPanel(_challengeMenu);

        _rewardCond.ResetCond();
	}

    void Init() {
        // Each level gets a fresh clock while the score carries over from earlier levels.
        LeftTime = _gameTime;
        _player.ClearBalls();
        _player.ResetBallPos();
    }

    public void StartLevel() { 
        _rewardCond.ResetCond();
        Init();
        Play();

        GameSDKManager.share.CheckHasVideo();
        // The analytics level id is "challenge_" followed by the current level number.
        GameSDKManager.share.UmengStartLv("challenge_"+_currentLevel);
    }

    public void NextLevel() {
        _currentLevel ++;

        TargetScore = GetTarget(_currentLevel);

        StartLevel();
    }

    public void ResetLevel() {
        // Wipes the saved checkpoint first, so the following StartGame begins at level 1 with a
        // score of 0.
        ResetProgress();
        StartGame();
    }

    public void ReturnLevel() {
        // Reloads from the last saved checkpoint, discarding levels played since then.
        StartGame();
    }

    public void ResetProgress() {
        _progress.level = 0;
        _progress.score = 0;
        GlobalData.share.SaveChallengeProgress(_progress);
    }

    public void RetryLevel() {
        StartLevel();
    }

    public override void Relive(int extra,bool isVideo = false) {
        GameSDKManager.share.UmengOnEventValue("video", "Relive", "Challenge_" + _currentLevel, 1);

        // A relive replays the current level with a full clock and the score as it stands.
        StartLevel();
    }

    /// <summary>
    /// Levels are 1-based while the table is 0-based. With scores {100, 200, 300}, level 2 gives
    /// 200, level 3 gives (3 - 3) * 250 + 300 = 300, and level 5 gives 2 * 250 + 300 = 800.
    /// </summary>
    public int GetTarget(int level) {
        int count = _challengeLevelScores.Length;



        int target = _challengeLevelScores[0];
        if (level >= count) {
            target = (level - count) * 250 + _challengeLevelScores[count - 1];
        }
        else {
            target = _challengeLevelScores[level - 1];
        }

        return target;
    }

    public override void OnGoal(GoalType type) {
        base.OnGoal(type);

        // If the clock ran out while this shot was in the air, the round ends once the shot lands.
        // Otherwise the ball is reset for another shot.
        if (_isTimeOut) {
            TimeOut();
        }
        else {
            _player.ResetBallPos();
        }
    }

    public override void OnFail() {

        if (_isTimeOut) {
            TimeOut();
        }
        else {
            _player.ResetBallPos();
        }
    }



    public override void TimeOutDoSomething() {

		// The score is cumulative across levels, so it is compared with a target that grows level
		// by level.
		if (_player.Score >= _targetScore) {
            base.GameOver();

            GameSDKManager.share.UmengFinishLv("challenge_" + _currentLevel);

            _state = ChallengeState.SUCCESS;

            // Progress is saved only when the next level number is a multiple of 5. Clearing
            // levels 4, 9, 14 and so on stores a checkpoint, and play resumes at 5, 10, 15.
            if ((_currentLevel+1) % 5 == 0) {
                _progress.level = _currentLevel;
                _progress.score = _player.Score;
                GlobalData.share.SaveChallengeProgress(_progress);
            }

			GlobalData.share.AddUserMoney(MoneyType.Coin, GetReward());
	}
		else {          
            GameSDKManager.share.UmengFailLv("challenge_" + _currentLevel, string.Empty);
            GameSDKManager.share.UmengOnEventValue("score", "Challege", _player.Score.ToString(),1);


		

            _state = ChallengeState.FAILED;

            // A task-mode failure returns before the challenge menu opens, so only the task
            // failure handling runs.
            if (_isTaskMode) {
                if (!_isTaskFinished) {
                    TaskFailed();
                }
                return;
            }
        }

        _menuManager.OpenPanel(_challengeMenu);
        // Both outcomes end here with the menu open, driven by _state.
        EventGameStart(false);
	}
}
