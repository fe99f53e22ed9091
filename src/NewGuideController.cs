/*
 * Runs the first-play tutorial as a numbered step sequence. Step advances _step and sets up that
 * stage, with typed text, a looping finger hint and shooting switched off and back on. Taps, an
 * upward drag in Update and the goal and miss events decide when the next step runs. A miss at the
 * shooting step sends the player back to the swipe demo. Three goals at step 5 lead to step 6,
 * which pays the coin and cash bonus and records the guide as done in PlayerPrefs. The skip button
 * pauses behind a confirm dialog.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class NewGuideController : GameController {

    public GamePlayer _player;
    public PlusScoreText _plusScoreText;
    public ShootPoint _fixPoint;
    public PanelManager _panelManager;
    public Animator _mainMenu;

    public Animator _tipPanel;
    public Animator _rewardDialog;
    public Text _guideText;
    public Text _tipText;
    public Image _finger;
    public GameObject _ballPanel;
    public Image[] _ballImages;
    /// <summary>
    /// Energy added per goal while no energy bonus is active.
    /// </summary>
    public int _energyIncreaseAmp = 40;
    /// <summary>
    /// Energy removed per second by EnergyUpdate, applied in tenths every 0.1 seconds.
    /// </summary>
    public int _energyDecreaseAmp = 10;
    public Text _coinText;
    public Text _cashText;

    public GameObject _confirmDialog;

    public int _coinBonus;
    public int _cashBonus;

    private float _energyUpdateTime;

    /// <summary>
    /// Set once the bonus delay has passed. It holds the show request until no ball is in flight.
    /// </summary>
    private bool _bonusWillShow;

    private float _bonusUpdateTime;

    /// <summary>
    /// Current tutorial stage. It is 0 before the first Step, and each Step call adds one before
    /// acting on the new value.
    /// </summary>
    private int _step;

    /// <summary>
    /// Set only while the tap hint is shown, so taps between hints cannot advance the guide.
    /// </summary>
    private bool _tapEnable;

    private Vector3 _beginPos;
    private Vector3 _fingerPos;

    /// <summary>
    /// Counts goals at step 5 and indexes _ballImages, so that array needs at least three entries.
    /// </summary>
    private int _goalCount;

    void Awake() {
        GameController.share = this;
    }

    protected void OnEnable() {
        // The guide listens to the shot and hoop events itself and unsubscribes in OnDisable to
        // avoid handlers on a disabled object.
        ShootBase.EventOnGoal += BallOnGoal;
        ShootBase.EventOnFail += BallOnFail;
        HoopCore.EventBonusShow += HoopBonusShow;
    }

    protected void OnDisable() {
        ShootBase.EventOnGoal -= BallOnGoal;
        ShootBase.EventOnFail -= BallOnFail;
        HoopCore.EventBonusShow -= HoopBonusShow;
    }

    // Use this for initialization
    void Start () {

        base.Start();

        HoopCore.share.SetPercent(100,0,0);

        _step = 0;

        // The player prefab is loaded from Resources and its ShootBase becomes the shooter that
        // _player drives and resets.
        var playerObj = Instantiate(Resources.Load("Prefabs/Player", typeof(GameObject))) as GameObject;
        _player.shootor = playerObj.GetComponent<ShootBase>();
        _player.shootor.transform.position = HoopCore.share.PlayerPosition;
        _player.InitBall();

        // Remembers the finger's start so step 2 can put it back before each looping hint.
        _fingerPos = _finger.transform.localPosition;

        _coinText.text = _coinBonus.ToString();
        _cashText.text = _cashBonus.ToString();

        // StartGame ends by calling Step, which takes the guide from stage 0 to stage 1.
        StartGame();

        GameSDKManager.share.UmengOnEventValue("tutorial", "tutorial", "enter", 1);
    }

    public override void StartGame() {
        base.StartGame();

        // Stops any coroutines still running before the guide starts again.
        StopAllCoroutines();

        _isTimeOut = false;

        HoopCore.share.HideBonus();
        _bonusGetTip.gameObject.SetActive(false);
        _bonusActiveTip.gameObject.SetActive(false);

        _player.Reset();
        _player.ResetBallPos(_fixPoint, PositionDirection.CENTER);

        Step();
    
    }


    public void ShowTapTip() {
        _tapEnable = true;
        _tipText.gameObject.SetActive(true);
    }

    /// <summary>
    /// Wired to the guide overlay. It advances only after ShowTapTip has enabled tapping.
    /// </summary>
    public void GuideLayerClick() {
        if (!_tapEnable) {
            return;
        }
        Step();
    }

    public void Step() {

        // While the skip dialog has the game paused, no step advances.
        if (_isPause) {
            return;
        }

        _step ++;

        // Each step first disables tapping and shooting. Only steps 3 and 5 turn shooting back on,
        // and only steps 1 and 4 turn tapping back on once their text has finished typing.
        _tapEnable = false;

        EventGameStart(false);

        if (_step == 1) {
            _panelManager.OpenPanel(_tipPanel);

            _guideText.text = string.Empty;
            _guideText.DOText("Hey! Let's shoot!", 1f).OnComplete(()=>{
                ShowTapTip();
            }).SetAutoKill();

        }

        if (_step == 2) {

            _tipText.gameObject.SetActive(false);

            _guideText.text = string.Empty;
            _guideText.DOText("Press your finger at the ball! Then swing the ball straight forward!", 1f).SetAutoKill();

            // The hint moves a fifth of the screen height, the same share MouseMove needs to
            // advance.
            Vector3 pos = new Vector3(0,0.2f*Screen.height,0);
           
            _finger.gameObject.SetActive(true);
            _finger.transform.localPosition = _fingerPos;
            // Kills the previous finger tween, because step 2 runs again after every miss at step
            // 3 and a second looping tween would stack on the first.
            _finger.transform.DOKill(false);
            _finger.transform.DOBlendableLocalMoveBy(pos,2f,false).SetEase(Ease.OutQuad).OnComplete(()=>{
                _finger.transform.localPosition = _fingerPos;
            }).SetLoops(-1);
        }

        if (_step == 3) {
            _guideText.text = string.Empty;
            _guideText.DOText("Adjust the angle and strength , then release!", 1f).SetAutoKill();

            _finger.gameObject.SetActive(false);

            // Shooting is enabled only now. A goal moves on to step 4, and a miss falls back to
            // step 2.
            EventGameStart(true);

        }

        if (_step == 4) {
            _guideText.text = string.Empty;
         
            _guideText.DOText("Well done! You already know how to shoot, let's shoot 3 baskets!", 1f).SetAutoKill().OnComplete(()=>{
                ShowTapTip();
            });

        }

        if (_step == 5) {

            _tipText.gameObject.SetActive(false);
            _guideText.gameObject.SetActive(false);
            // Shows the ball icons that OnGoal lights one per goal during this step.
            _ballPanel.SetActive(true);

            EventGameStart(true);
        }

        if (_step == 6){
            _guideText.gameObject.SetActive(true);
            _guideText.text = string.Empty;
            _guideText.DOText("Perfect! Let’s try other game mode!", 1f).SetAutoKill();

            GlobalData.share.AddUserMoney(MoneyType.Coin, _coinBonus);
            GlobalData.share.AddUserMoney(MoneyType.Cash, _cashBonus);

            _panelManager.OpenSubPanel(_rewardDialog);
      
            // Storing 0 under New_Guide marks the tutorial as done. Skipping stores the same
            // value.
            PlayerPrefs.SetInt("New_Guide", 0);

            GameSDKManager.share.UmengOnEventValue("tutorial", "tutorial", "finish", 1);
        }
    }

    public void HomeButtonCallback() {
        GameSoundController.share.PlayButton();

        GameSceneManager.share.GotoLevelScene(0, -1);
    }



    public void SkipButtonCallback() {
        GameSoundController.share.PlayButton();

        var confirmDialog = Instantiate(_confirmDialog).GetComponent<ConfirmDialog>();
        // The dialog is parented under the tip panel, and the game pauses so Step ignores calls
        // until a choice is made.
        confirmDialog.transform.parent = _tipPanel.transform;

        confirmDialog.SetContent("Are you sure to skip the guide and can't get the new guide bonus?");
        confirmDialog.AddConfirmListener(SkipConfirm);
        confirmDialog.AddCancelListener(SkipCancel);
       
        Pause();
    }

    void SkipConfirm(GameObject obj) {
        Resume();
        // The game resumes before the scene changes, and the guide is marked done without the
        // bonus being paid.
        GameSceneManager.share.GotoMainMenuScene(MenuType.Main);
       
        PlayerPrefs.SetInt("New_Guide", 0);
        GameSDKManager.share.UmengOnEventValue("tutorial", "tutorial", "skip", 1);
    }

    void SkipCancel(GameObject obj) {
        Resume();
    }

    public override void HoopHide() {
        // Restarts the bonus countdown once a hoop bonus goes away.
        _bonusUpdateTime = 0f;
    }

    // Update is called once per frame
    void Update () {

        // Drag input is watched only during step 2, the swipe demonstration.
        if (_step == 2) {
            if (Input.GetMouseButtonDown(0)) {
                MouseBegin(Input.mousePosition);
            }
            else if(Input.GetMouseButton(0)) {
                MouseMove(Input.mousePosition);
            } 
        }
    }

    void MouseBegin(Vector3 pos) {
        _beginPos = pos;
    }
    
    void MouseMove(Vector3 pos) {
        var moveOffset = pos - _beginPos;
        // The drag is measured as a share of screen height from the press point. On a
        // 1920-pixel-tall screen, moving 384 pixels upward reaches 0.2 and advances to step 3.
        var offsetY = moveOffset.y / Screen.height;

        if (offsetY >= 0.2f) {
            Step();
        }
    }

    void EnergyUpdate() {
        // Accumulates frame time and drains once per 0.1 seconds. With _energyDecreaseAmp 10 that
        // removes 1 energy per tick, or 10 per second.
        if (_energyUpdateTime < 0.1f) {
            _energyUpdateTime += Time.deltaTime;
        }
        else {
            _energyUpdateTime = 0;
            if (_player.Energy > 0) {
                _player.Energy -= 0.1f * _energyDecreaseAmp;

                // Draining to exactly zero ends the energy bonus and returns the score multiplier
                // to 1.
                if (_player.Energy == 0) {
                    _player.ScoreFactor = 1;
                    _player.EnergyBonus = false;
                }
            }
        }
    }

    void BonusUpdate() {
        // Time counts up every call, but it matters only while no bonus is on the hoop.
        _bonusUpdateTime += Time.deltaTime;
          
        if(!HoopCore.share.IsBonusShow) {
            if (_bonusUpdateTime >= _hoopBonusCond) {
                _bonusWillShow = true;
            }
                
            // A due bonus waits until the current ball has finished its shot, and then the timer
            // and the pending flag are cleared together.
            if (_bonusWillShow && !_player.shootor.BallIsShooting) {
                _bonusUpdateTime = 0f;
                _bonusWillShow = false;

                HoopCore.share.ShowBonus();
            }
        }
    }

    public void OnGoal(GoalType type) {

        _player.Goals++;

        // A clear goal scores 3 and any other goal 2, times ScoreFactor. A SCORE bonus adds its
        // BonusValue first, so with factor 2 and bonus 3 a hoop goal gives (2 + 3) * 2 = 10.
        int score = 0;
        if (type == GoalType.CLEAR) {
            score = 3 * _player.ScoreFactor;
        }
        else if (type == GoalType.HOOP) {

                var hoopCore = HoopCore.share;
                if (hoopCore.IsBonusShow) {

                    if (hoopCore.BonusType == HoopBonusType.SCORE) {
                        score = (2 + HoopCore.share.BonusValue) * _player.ScoreFactor;
                    }
                    else if (hoopCore.BonusType == HoopBonusType.BALL) {
                        score = 2 * _player.ScoreFactor;
                    }
                    else if (hoopCore.BonusType == HoopBonusType.TIME) {
                        score = 2 * _player.ScoreFactor;
                    }

                    // Any hoop goal made while a bonus is shown uses up that bonus and shows the
                    // bonus-collected tip.
                    _bonusGetTip.SetActive(true);
                    hoopCore.HideBonus();
                }
                else {
                    score = 2 * _player.ScoreFactor;
                }
        }
        else {
            score = 2 * _player.ScoreFactor;
        }

        _player.Score += score;

        var tipStr = string.Empty;
        if (type == GoalType.CLEAR) {
            tipStr = "PERFECT SHOT!";
        }


        _plusScoreText.SetDesc(tipStr, (int)type);
        _plusScoreText.SetScore("+"+ score.ToString()+" pts!", (int)type);
        _plusScoreText.gameObject.SetActive(true);

        // Energy builds only outside the bonus. Reading exactly 100 right after the addition
        // doubles ScoreFactor until EnergyUpdate drains it back to zero.
        if (!_player.EnergyBonus) {
            _player.Energy += _energyIncreaseAmp;
            if (_player.Energy == 100) {
                GameSoundController.share.PlayComboFire();
                _player.ScoreFactor = 2;
                _player.EnergyBonus = true;
            }
        }
       

        HoopCore.share.PlayGoalEffect((int)type);

        _player.ResetBallPos(_fixPoint, PositionDirection.CENTER);

        // The first successful shot finishes the shooting lesson and moves on to step 4.
        if (_step == 3) {
            Step();
        }

        if (_step == 5) {
            // Lights the next ball icon, and the third goal triggers the reward step.
            _ballImages[_goalCount++].color = Color.white;
      
            if (_goalCount == 3) {
                Step();
            }
        }

       
    }

    public void OnFail() {
     
        _player.ResetBallPos(_fixPoint, PositionDirection.CENTER);

        // A miss during the first shooting lesson sets _step to 1, so Step raises it to 2 and
        // replays the swipe demo.
        if (_step == 3) {
            _step = 1;
            Step();
        }
    }

    void BallOnGoal(GoalType type, ShootBase shootor) {
        OnGoal(type);
    }

    void BallOnFail(ShootBase shootor) {
        OnFail();
    }

    void HoopBonusShow(bool isShow) {
        if (isShow) {
            _bonusActiveTip.SetActive(true);
            GameSoundController.share.HoopBonusShow();

        }
        else {
            // Hiding the bonus resets its countdown through HoopHide.
            HoopHide();
        }
    }


}
