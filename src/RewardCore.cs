/*
 * Tracks how many coin and cash reward videos were watched and keeps both counts in PlayerPrefs.
 * The reward entry is shown only while a video is available and at least one count is below its
 * maximum. The counts load in Awake, and setting either property saves it at once. Start asks the
 * SDK manager to check for a video.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardCore : MonoBehaviour
{
    public static RewardCore share;
    public CDManager coinCD;
    public CDManager cashCD;
    public GameObject rewardEntry;
    public int coinVideoMaxTimes;
    public int cashVideoMaxTimes;
    private int _coinVideoTimes;
    private int _cashVideoTimes;

    public int CoinVideoTimes
    {
        get
        {
            return _coinVideoTimes;
        }
        set
        {
            _coinVideoTimes = value;
            PlayerPrefs.SetInt("CoinVideoTimes", value);
        }
    }
    public int CashVideoTimes
    {
        get
        {
            return _cashVideoTimes;
        }
        set
        {
            _cashVideoTimes = value;
            PlayerPrefs.SetInt("CashVideoTimes", value);
        }
    }

    private void Awake()
    {
        share = this;

        _coinVideoTimes = PlayerPrefs.GetInt("CoinVideoTimes", 0);
        _cashVideoTimes = PlayerPrefs.GetInt("CashVideoTimes", 0);
    }

    private void Start()
    {
        GameSDKManager.share.CheckHasVideo();
    }

    public bool isGetAllTodayReward()
    {
        // True only when both counts have reached their caps; a single remaining reward keeps the
        // entry visible.
        return CashVideoTimes >= cashVideoMaxTimes && CoinVideoTimes >= coinVideoMaxTimes;
    }

    // Update is called once per frame
    void Update()
    {
        if (isGetAllTodayReward() || !GameSDKManager.share.HasVideo())
        {
            rewardEntry.SetActive(false);
            return;
        }
        else
        {
            rewardEntry.SetActive(true);
        }
    }
}
