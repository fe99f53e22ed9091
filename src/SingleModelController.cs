/*
 * Shared controller for the single-player modes: it scores goals, runs the countdown and match
 * timer, and checks task and level targets. Start reads the chosen mode, task and level from
 * GameManager.share and spawns the player prefab at the hoop's player position. While enabled it
 * listens to ShootBase and HoopCore static events. A goal or miss flows through BallOnGoal or
 * BallOnFail into the virtual OnGoal or OnFail, then into LevelChecking and TaskChecking. Play
 * leads to CountDown, GameStarted and GameTimer, and a timeout passes through TimeOut and a
 * one-second wait to the TimeOutDoSomething hook that subclasses fill.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SingleModelController : GameController {
    /// <summary>
    /// 模式类型
    /// </summary>
    public SingleType _singleType;

    /// <summary>
    /// 玩家状态
    /// </summary>
    public GamePlayer _player;

    /// <summary>
    /// 倒计时文本
    /// </summary>
    public Text _countDownText;

    /// <summary>
    /// 增加分数文本
    /// </summary>
    public PlusScoreText _plusScoreText;

    /// <summary>
    /// 菜单管理
    /// </summary>
    public PanelManager _menuManager;

    /// <summary>
    /// 主菜单
    /// </summary>
    public Animator _mainMenu;

    /// <summary>
    /// Subclasses decide what follows a timeout; TimeAttackController opens _extraMenu as a
    /// sub-panel.
    /// </summary>
    public Animator _extraMenu;

    public Animator _gameOverMenu;

    public Animator _missionDisplay;

    /// <summary>
    /// TaskFinished and LevelFinished open this through _menuManager; TaskFailed and LevelFailed
    /// open _missionFailed the same way.
    /// </summary>
    public Animator _missionSucceed;

    public Animator _missionFailed;

    /// <summary>
    /// 暂停菜单
    /// </summary>
    public Animator _pauseMenu;

    /// <summary>
    /// 游戏时间
    /// </summary>
    public int _gameTime = 60;

    /// <summary>
    /// OnGoal adds this to _player.Energy, but only while EnergyBonus is off.
    /// </summary>
    public int _energyIncreaseAmp = 40;

    /// <summary>
    /// EnergyUpdate subtracts 0.1 times this about every 0.1 s, which is roughly this many units
    /// per second. The default of 10 drains 100 in about ten seconds.
    /// </summary>
    public int _energyDecreaseAmp = 10;

    /// <summary>
    /// 计时器文本
    /// </summary>
    public Text _timeText;

    /// <summary>
    /// 剩余时间
    /// </summary>
    protected int _leftTime;
    /// <summary>
    /// Every change to the remaining time, including time bonuses and relives, goes through this
    /// property, so _timeText stays in step.
    /// </summary>
    protected int LeftTime {
        get {
            return _leftTime;
        }
        set {
            _leftTime = value;
            if (_timeText != null) {
                _timeText.text = _leftTime.ToString();
            }
        }
    }

    /// <summary>
    /// 篮球计数器
    /// </summary>
    public Text _ballText;

    /// <summary>
    /// 篮球计数
    /// </summary>
    public int _ballCount;

    /// <summary>
    /// 余下篮球数
    /// </summary>
    protected int _leftBall;
    /// <summary>
    /// The check uses Unity's object truth test, so an unassigned or destroyed text is skipped.
    /// </summary>
    protected int LeftBall {
        get {
            return _leftBall;
        }
        set {
            _leftBall = value;
            if (_ballText) {
                _ballText.text = _leftBall.ToString();
            }
        }
    }

    /// <summary>
    /// 获取玩家得分
    /// </summary>
    public int GetScore() {
        return _player.Score;
    }

    /// <summary>
    /// 当前关卡
    /// </summary>
    protected LevelProfile currentLevelProfile;
    /// <summary>
    /// 获取当前关卡
    /// </summary>
    public LevelProfile GetCurrentLevel() {
        return currentLevelProfile;
    }

    /// <summary>
    /// 是否为关卡模式
    /// </summary>
    protected bool _isLevelMode = false;

    /// <summary>
    /// 判断关卡是否结束
    /// </summary>
    protected bool _isLevelFinished = false;

    /// <summary>
    /// 关卡开始提示界面预设
    /// </summary>
    public GameObject _levelStartPanelPrefab;

    /// <summary>
    /// 关卡目标面板
    /// </summary>
    public LevelTargetPanel _levelTargetPanel;

    /// <summary>
    /// 关卡奖金
    /// </summary>
    public int levelBonus = 0;

    /// <summary>
    /// Static events outlive this object, so each handler added here is removed in OnDisable.
    /// Without that, a disabled controller would keep handling shots.
    /// </summary>
    protected void OnEnable() {
        ShootBase.EventOnGoal += BallOnGoal;
        ShootBase.EventOnFail += BallOnFail;
        ShootBase.EventShoot += OnShoot;
        HoopCore.EventBonusShow += HoopBonusShow;
    }

    protected void OnDisable() {
        ShootBase.EventOnGoal -= BallOnGoal;
        ShootBase.EventOnFail -= BallOnFail;
        ShootBase.EventShoot -= OnShoot;
        HoopCore.EventBonusShow -= HoopBonusShow;
    }

    protected Transform _canvas;
    /// <summary>
    /// GameManager.share must already be set, which its Awake does. _rewardCond is created last, so
    /// subclasses call base.Start before StartGame, because their StartGame overrides reset it.
    /// </summary>
    protected void Start() {
        base.Start();

        _canvas = GameObject.FindGameObjectWithTag("Canvas").transform;

        _singleType = GameManager.share.singleModeType;

        _currentTask = GameManager.share.currentTask;
        // Task mode and level mode depend only on whether GameManager holds a selection; a null
        // selection means free play.
        _isTaskMode = _currentTask != null;

        currentLevelProfile = GameManager.share.currentLevel;
        _isLevelMode = currentLevelProfile != null;

        // The shooter is loaded from a Resources prefab and placed at the hoop's player position;
        // only after that does it receive its ball.
        GameObject shootorObj = Instantiate(Resources.Load("Prefabs/Player", typeof(GameObject))) as GameObject;
        _player.shootor = shootorObj.GetComponent<ShootBase>();

        _player.shootor.transform.position = HoopCore.share.PlayerPosition;

        _player.InitBall();
        _rewardCond = new RewardCond();
    }

    /// <summary>
    /// _isTimeOut stays true from StartGame until the countdown ends, and again after time runs
    /// out. Energy drain and the bonus timer are paused during both.
    /// </summary>
    private void Update() {
        if (_isTimeOut) {
            return;
        }

        EnergyUpdate();
        BonusUpdate();
    }

    private float _energyUpdateTime = 0.0f;
    private void EnergyUpdate() {
        // The timer is zeroed rather than reduced, so a tick comes on the first frame at or past
        // 0.1 s. The doubled score factor ends only when the drained Energy equals 0.
        if (_energyUpdateTime < 0.1f) {
            _energyUpdateTime += Time.deltaTime;
        } else {
            _energyUpdateTime = 0.0f;
            if (_player.Energy > 0) {
                _player.Energy -= 0.1f * _energyDecreaseAmp;
                if (_player.Energy == 0) {
                    _player.ScoreFactor = 1;
                    _player.EnergyBonus = false;
                }
            }
        }
    }

    protected bool _bonusWillShow;
    protected bool _bonusWillHide;
    protected float _bonusUpdateTime;

    private void BonusUpdate() {
        // The bonus becomes due once the elapsed time reaches _hoopBonusCond, which
        // ResetHoopBonusCondition sets to 4 to 7 s. It is shown only when no ball is in flight,
        // and the timer restarts when it shows.
        _bonusUpdateTime += Time.deltaTime;
        if (!HoopCore.share.IsBonusShow) {
            if (_bonusUpdateTime >= _hoopBonusCond) {
                _bonusWillShow = true;
            }

            if (_bonusWillShow && !_player.shootor.BallIsShooting) {
                _bonusUpdateTime = 0.0f;
                _bonusWillShow = false;
                HoopCore.share.ShowBonus();
            }
        }
    }

    public void Play() {
        // Closes whatever sub-panel is open, such as the pause menu, before the countdown begins.
        _menuManager.CloseCurrentSubPanel();
        PlayImmediate();
    }

    public void PlayImmediate() {
        // _isGameStart belongs to the base class; while it is set, a second countdown is not
        // started.
        if (_isGameStart) {
            return;
        }

        _menuManager.OpenPanel(_mainMenu);
        StartCoroutine(CountDown());
    }

    IEnumerator CountDown() {
        // EventGameStart(false) is raised before the countdown, and EventGameStart(true) is raised
        // only in GameStarted. Each loop shows the number and then waits, so 3, 2 and 1 appear and
        // play begins after the third wait. Waiting Time.timeScale scaled seconds keeps each step
        // near one real second at any nonzero time scale.
        GameController.EventGameStart(false);
        yield return new WaitForEndOfFrame();

        GameSoundController.share.PlayBegin();
        GameSDKManager.share.CheckHasVideo();
        _countDownText.transform.gameObject.SetActive(true);

        int time = 3;
        while (true) {
            GameSoundController.share.PlayCountDown();
            _countDownText.text = time.ToString();
            time--;

            yield return new WaitForSeconds(Time.timeScale);
            if (time == 0) {
                _countDownText.transform.gameObject.SetActive(false);
                GameStarted();
                break;
            }
        }
    }

    private void GameStarted() {
        // Only the TIME model starts GameTimer; in other models LeftTime is not counted down.
        GameController.EventGameStart(true);
        _isTimeOut = false;
        if (_gameModel == GameModel.TIME) {
            StartCoroutine(GameTimer());
        }
    }

    IEnumerator GameTimer() {
        // Alerts sound when 5 down to 1 seconds are left. At 0, a ball still in flight delays the
        // timeout; the subclasses' OnGoal and OnFail see _isTimeOut and call TimeOut once that
        // ball resolves.
        while (!_isTimeOut) {
            yield return new WaitForSeconds(1);
            LeftTime--;

            // time alert
            if (LeftTime > 0 && LeftTime <= 5) {
                GameSoundController.share.PlayTimeAlert();
            }

            if (LeftTime <= 0) {
                GameSoundController.share.PlayEnd();
                _isTimeOut = true;
                if (!_player.shootor.BallIsShooting) {
                    TimeOut();
                }
                break;
            }
        }
        yield return 0;
    }

    public void Retry(int i) {
        // This needs currentLevelProfile. The level panel is placed last under the canvas so it
        // draws on top. When it closes, i == 1 reopens the pause menu and any other value returns
        // to the main menu scene.
        GameSoundController.share.PlayJump(0);
        GameObject levelPanelInstance = Instantiate(_levelStartPanelPrefab);
        levelPanelInstance.transform.SetParent(_canvas);
        levelPanelInstance.transform.SetAsLastSibling();

        LevelDetailPanel panel = levelPanelInstance.GetComponent<LevelDetailPanel>();
        panel.Init(currentLevelProfile);
        if (i == 1) {
            panel.AddCloseListener(() => {
                _menuManager.OpenSubPanel(_pauseMenu);
            });
        } else {
            panel.AddCloseListener(() => {
                GameSceneManager.share.GotoMainMenuScene(MenuType.Main);
            });
        }
    }

    /// <summary>
    /// 投篮进球
    /// </summary>
    private void BallOnGoal(GoalType type, ShootBase shootor) {
        // _combs counts goals in a row and rises before OnGoal, so MaxCombs sees the new streak.
        // The target checks run after scoring so they read updated totals.
        _combs++;
        OnGoal(type);
        LevelChecking();
        TaskChecking();
    }

    /// <summary>
    /// 投篮失败
    /// </summary>
    private void BallOnFail(ShootBase shootor) {
        // A miss breaks both streaks before OnFail. The checks still run because FailedShots
        // targets count misses.
        _combs = 0;
        _player.ClearCombs = 0;
        OnFail();
        LevelChecking();
        TaskChecking();
    }

    private void OnShoot(ShootBase shootor) {
        // Shots is counted before the BallShoot hook; misses are later derived as Shots minus
        // Goals.
        _player.Shots++;
        BallShoot();
    }

    /// <summary>
    /// 奖励开启
    /// </summary>
    private void HoopBonusShow(bool isShow) {
        // When the bonus hides, HoopHide picks a new random delay.
        if (isShow) {
            _bonusActiveTip.SetActive(true);
            GameSoundController.share.HoopBonusShow();
        } else {
            HoopHide();
        }
    }

    /// <summary>
    /// 进球处理
    /// </summary>
    public virtual void OnGoal(GoalType type) {
        _player.Goals++;

        int score = 0;

        // A clear goal scores 3 times ScoreFactor and extends ClearCombs. Every other goal type
        // scores at least 2 times ScoreFactor and resets ClearCombs.
        if (type == GoalType.CLEAR) {
            // "Perfect Shot!"
            _rewardCond.clearGoals++;
            _player.ClearGoals++;
            _player.ClearCombs++;
            score = 3 * _player.ScoreFactor;
        } else if (type == GoalType.HOOP) {
            _player.ClearCombs = 0;
            _rewardCond.hoopGoals++;
            _player.HoopGoals++;
            HoopCore hCore = HoopCore.share;
            if (hCore.IsBonusShow) {
                // Only hoop goals collect a showing bonus, which is hidden right afterwards so
                // each bonus pays once. A score bonus adds its value: BonusValue 4 with factor 2
                // gives (2 + 4) * 2 = 12. Its slot is BonusValue / 2 - 1 clamped to 0..2, so
                // values 2, 4 and 6 land in slots 0, 1 and 2. Slots 3 and 4 count ball and time
                // bonuses.
                if (hCore.BonusType == HoopBonusType.SCORE) {
                    score = (2 + HoopCore.share.BonusValue) * _player.ScoreFactor;
                    int hi = HoopCore.share.BonusValue/2 - 1;
                    hi = Mathf.Clamp(hi, 0, 2);
                    _player.hoopBonus[hi]++;
                } else if (hCore.BonusType == HoopBonusType.BALL) {
                    score = 2 * _player.ScoreFactor;
                    LeftBall += HoopCore.share.BonusValue;
                    _player.hoopBonus[3]++;
                } else if (hCore.BonusType == HoopBonusType.TIME) {
                    score = 2 * _player.ScoreFactor;
                    LeftTime += HoopCore.share.BonusValue;
                    _player.hoopBonus[4]++;
                }
                _bonusGetTip.SetActive(true);
                hCore.HideBonus();
            } else {
                score = 2 * _player.ScoreFactor;
            }
        } else {
            _player.ClearCombs = 0;
            score = 2 * _player.ScoreFactor;
        }

        // The same score feeds _rewardCond, from which GetReward computes the payout.
        _player.Score += score;
        _rewardCond.score += score;

        string desc = string.Empty;
        if (type == GoalType.CLEAR) {
            desc = "PERFECT SHOT!";
        }

        _plusScoreText.SetDesc(desc, (int)type);
        _plusScoreText.SetScore("+" + score.ToString() + " pts!", (int)type);
        _plusScoreText.gameObject.SetActive(true);

        // Energy grows only while the bonus is off. When it reads exactly 100, the score factor
        // doubles until EnergyUpdate drains Energy to 0.
        if (!_player.EnergyBonus) {
            _player.Energy += _energyIncreaseAmp;
            if (_player.Energy == 100) {
                GameSoundController.share.PlayComboFire();
                _player.ScoreFactor = 2;
                _player.EnergyBonus = true;
            }
        }

        // MaxCombs keeps the longest _combs streak of the round.
        if (_combs > _player.MaxCombs) {
            _player.MaxCombs = _combs;
        }

        HoopCore.share.PlayGoalEffect((int)type);
    }

    /// <summary>
    /// 时间到 处理函数
    /// </summary>
    public virtual void TimeOut() {
        // LeftTime is set to 0 even when a subclass ends the round early. The one-second wait lets
        // the last score popup show before the tips are hidden and TimeOutDoSomething runs.
        _isTimeOut = true;
        LeftTime = 0;
        StartCoroutine(TimeOutWait());
    }

    /// <summary>
    /// 获取奖励
    /// </summary>
    public virtual int GetReward() {
        return _rewardCond.GetReward();
    }

    /// <summary>
    /// 投篮失败
    /// </summary>
    public virtual void OnFail() {
    }

    /// <summary>
    /// 时间到后动作
    /// </summary>
    public virtual void TimeOutDoSomething() {
    }

    /// <summary>
    /// 篮球投出
    /// </summary>
    public virtual void BallShoot() {
    }

    IEnumerator TimeOutWait() {
        yield return new WaitForSeconds(1f);
        _bonusGetTip.gameObject.SetActive(false);
        _bonusActiveTip.gameObject.SetActive(false);
        _plusScoreText.gameObject.SetActive(false);
        TimeOutDoSomething();
    }

    /// <summary>
    /// 开始关卡
    /// </summary>
    public override void StartGame() {
        base.StartGame();
        // Stopping every coroutine cancels any countdown, match timer or delayed dialog left from
        // the previous round. _isTimeOut is set so that Update stays idle until the countdown
        // ends. InitLevelData may replace _gameTime and _ballCount, so subclasses read those
        // values after calling this.
        StopAllCoroutines();

        Resume();

        _isTimeOut = true;
        _videoReliveTimes = 0;
        HoopCore.share.HideBonus();
        _bonusGetTip.gameObject.SetActive(false);
        _bonusActiveTip.gameObject.SetActive(false);
        _player.Reset();

        if (_isLevelMode) {
            InitLevelData();
            GameSDKManager.share.UmengStartLv("stage_" + currentLevelProfile.id);
        }
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    public override void GameOver() {
        // Only a strictly higher score replaces the record.
        int highScore = GlobalData.share.GetSingleRecord(_singleType);
        if (_player.Score > highScore) {
            GlobalData.share.SingleRecordFlush(_singleType, _player.Score);
        }
    }

    public override void ResetHoopBonusCondition() {
        // Int Random.Range excludes its upper bound, so the delay is 4 to 7 seconds.
        _hoopBonusCond = Random.Range(4, 8);
    }

    /// <summary>
    /// 计时器归零
    /// </summary>
    public override void HoopHide() {
        // Runs when the hoop bonus hides: it picks a new delay and restarts the bonus timer.
        ResetHoopBonusCondition();
        _bonusUpdateTime = 0f;
    }

    public override void Relive(int extra, bool isVideo = false) {
        base.Relive(extra, isVideo);
        // Only video relives are counted, and StartGame sets the count back to 0.
        if (isVideo) {
            _videoReliveTimes++;
        }
    }

    protected TaskProfile _currentTask;
    protected bool _isTaskMode = false;
    /// <summary>
    /// TaskFinished sets this true and TaskFailed sets it false; subclass GameOver fails the task
    /// when it is still false.
    /// </summary>
    protected bool _isTaskFinished = false;
    protected RewardCond _rewardCond;

    /// <summary>
    /// 奖励条目
    /// </summary>
    protected int _curHoopBonusCond;
    protected int _curHoopBonusTimer;

    /// <summary>
    /// 检查任务目标
    /// </summary>
    protected void TaskChecking() {
        // Outside task mode this returns at once. Most targets finish when a counter reaches the
        // target. ScoreExactly fails as soon as the score passes the target. FailedShots fails
        // once misses (Shots minus Goals) reach it: a target of 3 with 10 shots and 7 goals fails.
        if (_currentTask == null) {
            return;
        }
        TaskTargetType type = _currentTask.targetType;
        int target = _currentTask.target;
        switch (type) {
            case TaskTargetType.ScoreAtLeast:
                if (_player.Score >= target) {
                    TaskFinished();
                }
                break;
            case TaskTargetType.ScoreExactly:
                if (_player.Score == target) {
                    TaskFinished();
                } else if (_player.Score > target) {
                    TaskFailed();
                }
                break;
            case TaskTargetType.Bonus:
                if (_player.HoopBonusCount >= target) {
                    TaskFinished();
                }
                break;
            case TaskTargetType.Bonus_2P:
                if (_player.hoopBonus[0] >= target) {
                    TaskFinished();
                }
                break;
            case TaskTargetType.Bonus_4P:
                if (_player.hoopBonus[1] >= target) {
                    TaskFinished();
                }
                break;
            case TaskTargetType.Bonus_6P:
                if (_player.hoopBonus[2] >= target) {
                    TaskFinished();
                }
                break;
            case TaskTargetType.Bonus_Ball:
                if (_player.hoopBonus[3] >= target) {
                    TaskFinished();
                }
                break;
            case TaskTargetType.Bonus_Time:
                if (_player.hoopBonus[4] >= target) {
                    TaskFinished();
                }
                break;
            case TaskTargetType.GoalsAtLeast:
                if (_player.Goals >= target) {
                    TaskFinished();
                }
                break;
            case TaskTargetType.ClearGoalsAtLeast:
                if (_player.ClearGoals >= target) {
                    TaskFinished();
                }
                break;
            case TaskTargetType.HoopGoals:
                if (_player.HoopGoals >= target) {
                    TaskFinished();
                }
                break;
            case TaskTargetType.MaxCombos:
                if (_player.MaxCombs >= target) {
                    TaskFinished();
                }
                break;
            case TaskTargetType.ClearCombos:
                if (_player.ClearCombs >= target) {
                    TaskFinished();
                }
                break;
            case TaskTargetType.FailedShots:
                if (_player.Shots - _player.Goals >= target) { // task failed
                    TaskFailed();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 任务成功
    /// </summary>
    protected void TaskFinished() {
        _isTaskFinished = true;
        // Stopping coroutines also stops GameTimer, and the success panel opens at once rather
        // than after a delay.
        _currentTask.Finished = true;
        StopAllCoroutines();
        GameController.EventGameStart(false);

        _menuManager.OpenSubPanel(_missionSucceed);
    }

    /// <summary>
    /// 任务失败
    /// </summary>
    protected void TaskFailed() {
        // The failed panel opens immediately. Subclass GameOver calls this when time runs out and
        // the task is unfinished.
        _isTaskFinished = false;
        StopAllCoroutines();
        GameController.EventGameStart(false);

        _menuManager.OpenSubPanel(_missionFailed);
    }

    /// <summary>
    /// 关卡目标
    /// </summary>
    protected void InitLevelData() {
        _levelTargetPanel.gameObject.SetActive(true);
        // A limitTime or limitBall of 0 keeps the controller's own value; a limitTime of 45 sets
        // _gameTime to 45.
        _levelTargetPanel.InitWithLevel(currentLevelProfile);
        HoopCore.share.SetPercent(currentLevelProfile.bonusProb);
        if (currentLevelProfile.limitTime != 0) {
            _gameTime = currentLevelProfile.limitTime;
        }
        if (currentLevelProfile.limitBall != 0) {
            _ballCount = currentLevelProfile.limitBall;
        }
    }

    /// <summary>
    /// 关卡检查
    /// </summary>
    protected void LevelChecking() {

        // Outside level mode this returns at once. result holds the current progress toward the
        // target and is shown on _levelTargetPanel after every goal or miss, whether or not the
        // level ends. For MaxCombos it is the current streak _combs, not the player's best.
        // ScoreExactly and FailedShots can fail the level.
        if (currentLevelProfile == null) {
            return;
        }

        LevelTargetType type = currentLevelProfile.targetType;
        int target = currentLevelProfile.target;
        int result = 0;

        switch (type) {
            case LevelTargetType.ScoreAtLeast:
                result = _player.Score;
                if (_player.Score >= target) {
                    LevelFinished();
                }
                break;
            case LevelTargetType.ScoreExactly:
                result = _player.Score;
                if (_player.Score == target) {
                    LevelFinished();
                } else if (_player.Score > target) {
                    LevelFailed();
                }
                break;
            case LevelTargetType.Bonus:
                result = _player.HoopBonusCount;
                if (_player.HoopBonusCount >= target) {
                    LevelFinished();
                }
                break;
            case LevelTargetType.Bonus_2P:
                result = _player.hoopBonus[0];
                if (_player.hoopBonus[0] >= target) {
                    LevelFinished();
                }
                break;
            case LevelTargetType.Bonus_4P:
                result = _player.hoopBonus[1];
                if (_player.hoopBonus[1] >= target) {
                    LevelFinished();
                }
                break;
            case LevelTargetType.Bonus_6P:
                result = _player.hoopBonus[2];
                if (_player.hoopBonus[2] >= target) {
                    LevelFinished();
                }
                break;
            case LevelTargetType.Bonus_Ball:
                result = _player.hoopBonus[3];
                if (_player.hoopBonus[3] >= target) {
                    LevelFinished();
                }
                break;
            case LevelTargetType.Bonus_Time:
                result = _player.hoopBonus[4];
                if (_player.hoopBonus[4] >= target) {
                    LevelFinished();
                }
                break;
            case LevelTargetType.GoalsAtLeast:
                result = _player.Goals;
                if (_player.Goals >= target) {
                    LevelFinished();
                }
                break;
            case LevelTargetType.ClearGoalsAtLeast:
                result = _player.ClearGoals;
                if (_player.ClearGoals >= target) {
                    LevelFinished();
                }
                break;
            case LevelTargetType.HoopGoals:
                result = _player.HoopGoals;
                if (_player.HoopGoals >= target) {
                    LevelFinished();
                }
                break;
            case LevelTargetType.MaxCombos:
                result = _combs;
                if (_combs >= target) {
                    LevelFinished();
                }
                break;
            case LevelTargetType.ClearCombos:
                result = _player.ClearCombs;
                if (_player.ClearCombs >= target) {
                    LevelFinished();
                }
                break;
            case LevelTargetType.FailedShots:
                result = _player.Shots - _player.Goals;
                if ((_player.Shots - _player.Goals) >= target) {
                    LevelFailed();
                }
                break;
            default:
                break;
        }

        _levelTargetPanel.RefreshTarget(result);
    }

    /// <summary>
    /// 关卡成功
    /// </summary>
    protected void LevelFinished(bool fastShow = false) {
        // The level is reported, the timer stopped and the round marked done. A first clear pays
        // bonusCount coins and a repeat pays a tenth, rounded down by integer division: 25 gives
        // 2.
        GameSDKManager.share.UmengFinishLv("stage_" + currentLevelProfile.id);

        StopAllCoroutines();
        GameController.EventGameStart(false);
        _isLevelFinished = true;

        if (!currentLevelProfile.Finished) {
            currentLevelProfile.Finished = true;
            levelBonus = currentLevelProfile.bonusCount;
        } else {
            levelBonus = currentLevelProfile.bonusCount / 10;
        }
        GlobalData.share.AddUserMoney(MoneyType.Coin, levelBonus);

        // Only finishing the furthest unlocked level advances progress, reports it and grants one
        // energy.
        int currentLevelID = GlobalData.share.GetCurrentJourneyLevel();
        if (currentLevelProfile.id == currentLevelID) {
            GlobalData.share.SetCurrentJourneyLevel(currentLevelProfile.id + 1);
            GameSDKManager.share.googleUploadLB(currentLevelProfile.id, 0);
            EnergyAssistant.share.AddEnergy(1);
        }

        // The delayed dialog coroutine starts after StopAllCoroutines, so it is not cancelled;
        // fastShow opens the panel at once instead.
        if (!fastShow) {
            StartCoroutine(WaitForDialog(_missionSucceed));
        } else {
            _menuManager.OpenSubPanel(_missionSucceed);
        }
    }

    IEnumerator WaitForDialog(Animator dialog) {
        yield return new WaitForSeconds(0.5f);
        _menuManager.OpenSubPanel(dialog);
    }

    /// <summary>
    /// 关卡失败
    /// </summary>
    protected void LevelFailed(bool fastShow = false) {
        // Works like LevelFinished but pays no coins and makes no progress; fastShow skips the 0.5
        // s delay.
        GameSDKManager.share.UmengFailLv("stage_" + currentLevelProfile.id, string.Empty);

        StopAllCoroutines();
        GameController.EventGameStart(false);
        if (!fastShow) {
            StartCoroutine(WaitForDialog(_missionFailed));
        } else {
            _menuManager.OpenSubPanel(_missionFailed);
        }
        _isLevelFinished = false;
    }
}
