/*
 * Holds game-wide settings and progress, most of it read and written straight to PlayerPrefs under
 * fixed keys: the music and sound switches, money, per-mode records, challenge progress, ball
 * choice and journey level. Awake sets the static share, and Start builds the in-memory player
 * info and challenge progress, so Player and GetChallengeProgress rely on Start having run. Entry
 * fees and game times are inspector arrays indexed either by a given index or by
 * GameManager.share.sceneID minus one. Prizes are derived from the fees.
 */
using UnityEngine;

// classe 表示 玩家 用户的信息
public class PlayerInfo
{
    public string id;

    public string name;

    public int force;           // 战斗力
}

public class ChallengeProgress
{
    public int level;
    public int score;
}

public class GlobalData : MonoBehaviour
{

    //-----------
    public static GlobalData share;

    private ChallengeProgress _challengeProgress;      // 挑战模式进度

    private PlayerInfo _userInfo;       // 用户信息

    public int[] _classicEntryFee;
    public int[] _classicGameTime;

    public int[] _touramentEntryFee;
    public int[] _touramentGameTime;

    //---------------------
    // 返回玩家的信息
    public PlayerInfo Player
    {
        get
        {
            // The name is reloaded from PlayerPrefs on each read, so a saved rename shows at once.
            // A missing key reads as "New Player" here but as "???" in Start, and before Start
            // runs this returns null.
            if (_userInfo != null)
            {
                _userInfo.name = PlayerPrefs.GetString("User_Name", "New Player");
            }
            return _userInfo;
        }
    }

    public bool IsRate
    {
        get
        {
            int rate = PlayerPrefs.GetInt("isRate", 0);
            // Any positive stored value counts as true; the setter only ever writes 0 or 1.
            return rate > 0;
        }
        set
        {
            int rate = value ? 1 : 0;
            PlayerPrefs.SetInt("isRate", rate);
        }
    }

    //-------------
    private void Awake()
    {
        share = this;
    }

    //------------
    void Start()
    {
        _userInfo = new PlayerInfo();
        _userInfo.id = "1111";
        _userInfo.name = PlayerPrefs.GetString("User_Name", "???");
        _userInfo.force = 100;

        _challengeProgress = new ChallengeProgress();
    }

    //-- 挑战赛的内容 ---
    public void AddCSMatchCore()
    {
        // Each call adds another CSMatchCore, while RemoveCSMatchCore destroys only the first one
        // GetComponent returns.
        gameObject.AddComponent<CSMatchCore>();
    }

    public void RemoveCSMatchCore()
    {
        Destroy(gameObject.GetComponent<CSMatchCore>());
    }

    // 读取挑战的进度
    public ChallengeProgress GetChallengeProgress()
    {
        // On first use there is no saved key, so the fresh progress, level 0 and score 0, is
        // written and returned; later calls then load it from PlayerPrefs.
        if (!PlayerPrefs.HasKey("CD_Level"))
        {
            this.SaveChallengeProgress(this._challengeProgress);
            return this._challengeProgress;
        }

        this._challengeProgress.level = PlayerPrefs.GetInt("CD_Level");
        this._challengeProgress.score = PlayerPrefs.GetInt("CD_Score");
        return this._challengeProgress;
    }

    public void SaveChallengeProgress(ChallengeProgress data)
    {
        // The caller's object becomes the cached one, and later loads in GetChallengeProgress
        // write into that same object.
        this._challengeProgress = data;
        PlayerPrefs.SetInt("CD_Level", this._challengeProgress.level);
        PlayerPrefs.SetInt("CD_Score", this._challengeProgress.score);
    }

    public int GetSingleRecord(SingleType type)
    {
        string name = string.Empty;
        switch (type)
        {
            case SingleType.CHALLENGE:
                name = "SR_Challenge";
                break;
            case SingleType.ARCADE:
                name = "SR_Arcade";
                break;
            case SingleType.TIME_ATTACK:
                name = "SR_Attack";
                break;
            case SingleType.NOT_MISS:
                name = "SR_NotMiss";
                break;
            case SingleType.FREE_THROW:
                name = "SR_FreeThrow";
                break;
            case SingleType.THREE_POINT:
                name = "SR_ThreePoint";
                break;
        }

        // These keys must match those written by SingleRecordFlush; a mode that was never saved
        // reads as 0.
        return PlayerPrefs.GetInt(name, 0);
    }

    public void SingleRecordFlush(SingleType type, int record)
    {
        // The stored value is overwritten without any comparison with the old record; a type
        // without a case writes nothing.
        switch (type)
        {
            case SingleType.CHALLENGE:
                PlayerPrefs.SetInt("SR_Challenge", record);
                break;
            case SingleType.ARCADE:
                PlayerPrefs.SetInt("SR_Arcade", record);
                break;
            case SingleType.TIME_ATTACK:
                PlayerPrefs.SetInt("SR_Attack", record);
                break;
            case SingleType.NOT_MISS:
                PlayerPrefs.SetInt("SR_NotMiss", record);
                break;
            case SingleType.FREE_THROW:
                PlayerPrefs.SetInt("SR_FreeThrow", record);
                break;
            case SingleType.THREE_POINT:
                PlayerPrefs.SetInt("SR_ThreePoint", record);
                break;
        }

    }

    public int UsingBall
    {
        set
        {
            PlayerPrefs.SetInt("Using_Ball_ID", value);
        }
        get
        {
            // Ball id 1 is returned when no ball has been chosen.
            return PlayerPrefs.GetInt("Using_Ball_ID", 1);
        }
    }

    public int GetClassicEntryFee(int index)
    {
        return this._classicEntryFee[index];
    }

    public int GetClassicPrize(int index)
    {
        // The classic prize is twice the entry fee: a fee of 50 pays 100.
        return 2 * this._classicEntryFee[index];
    }

    public int GetTouramentEntryFee(int index)
    {
        return this._touramentEntryFee[index];
    }

    public int GetTouramentPrize(int index)
    {
        // The tournament prize is four times the entry fee: a fee of 50 pays 200.
        return 4 * this._touramentEntryFee[index];
    }

    public int GetClassicGameTime(int index)
    {
        return this._classicGameTime[index];
    }

    public int GetTouramentGameTime(int index)
    {
        return this._touramentGameTime[index];
    }

    public int GetCurrentClassicGameTime()
    {
        // sceneID counts from 1, so scene 1 reads element 0; sceneID must lie between 1 and the
        // array length.
        return this._classicGameTime[GameManager.share.sceneID - 1];
    }

    public int GetCurrentTouramentGameTime()
    {
        return this._touramentGameTime[GameManager.share.sceneID - 1];
    }

    public bool IsBMGOn()
    {

        // A missing key is first stored as 1, so music defaults to on. Only a stored 1 means on;
        // any other value means off. IsAudioOn follows the same rule.
        if (!PlayerPrefs.HasKey("Music"))
        {
            PlayerPrefs.SetInt("Music", 1);
        }

        if (PlayerPrefs.GetInt("Music") == 1)
        {
            return true;
        }

        return false;
    }

    public bool IsAudioOn()
    {
        if (!PlayerPrefs.HasKey("Audio"))
        {
            PlayerPrefs.SetInt("Audio", 1);
        }

        if (PlayerPrefs.GetInt("Audio") == 1)
        {
            return true;
        }

        return false;
    }

    public void SaveBMGPrefs(int val)
    {
        PlayerPrefs.SetInt("Music", val);
    }

    public void SaveAudioPrefs(int val)
    {
        PlayerPrefs.SetInt("Audio", val);
    }

    public int GetUserMoney(MoneyType type)
    {
        int money = 0;

        switch (type)
        {
            case MoneyType.Cash:
                money = PlayerPrefs.GetInt("Cash_Count", 0);
                break;
            case MoneyType.Coin:
                money = PlayerPrefs.GetInt("Coin_Count", 0);
                break;
        }
        return money;
    }

    public void AddUserMoney(MoneyType type, int val)
    {
        // The current balance is read first and val is added to it; a negative val subtracts, as
        // the skip payment in TaskPanel does. A MoneyType without a case writes nothing.
        int money = this.GetUserMoney(type);

        switch (type)
        {
            case MoneyType.Cash:
                PlayerPrefs.SetInt("Cash_Count", (money + val));
                break;
            case MoneyType.Coin:
                PlayerPrefs.SetInt("Coin_Count", (money + val));
                break;
        }
    }

    public int GetCurrentJourneyLevel()
    {
        // The journey level is 1 when it has never been saved.
        return PlayerPrefs.GetInt("Journey_level", 1);
    }

    public void SetCurrentJourneyLevel(int lv)
    {
        PlayerPrefs.SetInt("Journey_level", lv);
    }

}
