/*
 * Energy counter that refills over time, kept in PlayerPrefs as a count plus the moment energy
 * will be full again. AddEnergy changes the count and moves that full time by cd seconds per unit.
 * Update rebuilds the count every frame from the seconds left until that moment, so spending and
 * refilling meet through the stored time. Other scripts reach it through the static share set in
 * Awake; level completion uses it to grant one energy.
 */
using UnityEngine;
using System;
using System.Globalization;

public class EnergyAssistant : MonoBehaviour {
    public static EnergyAssistant share;

    private int _energyCount;
    public int EnergyCount {
        get {
            return _energyCount;
        }
        // Every assignment, including the one Update makes each frame while energy is not full, is
        // written straight to PlayerPrefs.
        set {
            _energyCount = value;
            PlayerPrefs.SetInt(key_energyCnt, _energyCount);
        }
    }
    public int energyMax = 10;

    // 360sec
    public int cd = 360;
    private string key_energyCD = "Energy_CDEnd";
    private string key_energyCnt = "Energy_Count";

    private void Awake() {
        share = this;
    }

    // Use this for initialization
    private void Start () {
        // A first run with no saved count starts full.
        _energyCount = PlayerPrefs.GetInt(key_energyCnt, energyMax);
    }
	
	// Update is called once per frame
	private void Update () {
        int leftEnergy = energyMax - EnergyCount;
        if (leftEnergy <= 0) {
            ClearCD();
        } else {
            int spanTotalSeconds = GetTimeSpanTotalSeconds();

            if (spanTotalSeconds <= 0) {
                // refresh full
                EnergyCount = energyMax;
            } else {

                // Missing energy is the seconds left divided by cd, rounded up. With cd 360 and
                // max 10, 700 s gives result 1 with a remainder, so the count is 10 - 2 = 8;
                // exactly 720 s also gives 8.
                int result = spanTotalSeconds / cd;
                if ((spanTotalSeconds % cd) == 0) {
                    EnergyCount = energyMax - result;
                } else {
                    EnergyCount = energyMax - (result + 1);
                }
            }
        }
	}

    /// <summary>
    /// A negative num spends energy. AddCD moves the full-time later by -num * cd, because it
    /// subtracts energy * cd.
    /// </summary>
    public void AddEnergy(int num) {
        EnergyCount += num;
        if (EnergyCount <= 0) {
            EnergyCount = 0;

            GameSDKManager.share.UmengOnEventValue("Energy", "Use_Up", "1", 1);
        }

        if (EnergyCount < energyMax) {
            AddCD(num);
        } else {
            ClearCD();
        }
    }

    public int GetTimeSpanTotalSeconds() {
        DateTime now = System.DateTime.Now;
        // 获取字符串, 转为日期
        DateTime fullTime = System.DateTime.Now;
        String fullTimeStr = PlayerPrefs.GetString(key_energyCD, String.Empty);
        if (fullTimeStr != String.Empty) {
            // An unreadable time reads as long past, so energy is full.
            DateTime.TryParse(fullTimeStr, CultureInfo.InvariantCulture, DateTimeStyles.None, out fullTime);
        }

        TimeSpan span = fullTime - now;
        int totalSeconds = (int)span.TotalSeconds;
        return totalSeconds;
    }

    public void ClearCD() {
        PlayerPrefs.SetString(key_energyCD, String.Empty);
    }

    /// <summary>
    /// Only a full time strictly in the future counts. With no stored time the span is 0, so this
    /// is false.
    /// </summary>
    public bool IsInCD() {
        int ret = GetTimeSpanTotalSeconds();
        if (ret > 0) {
            return true;
        }
        return false;
    }

    public void AddCD(int energy) {
        DateTime fullTime = System.DateTime.Now;
        // 获取字符串, 转为日期
        String fullTimeStr = PlayerPrefs.GetString(key_energyCD, String.Empty);
        // A stored time that has already passed is ignored, so the new delay counts from now
        // instead of from a stale moment.
        if (fullTimeStr != String.Empty && IsInCD()) {
            fullTime = Convert.ToDateTime(fullTimeStr, CultureInfo.InvariantCulture);
        }

        fullTime = fullTime.AddSeconds(-energy * cd);
        PlayerPrefs.SetString(key_energyCD, fullTime.ToString(CultureInfo.InvariantCulture));
    }

    public string GetTimeStr() {
        int span = GetTimeSpanTotalSeconds();

        // Example: 725 s left gives 12 minutes and 5 seconds, shown as 12:05.
        int sec = span%60;
        int min = span/60;

        return string.Format("{0:D2}:{1:D2}", min, sec);
    }
}
