/*
 * Holds the mode, task and level chosen for the next game, which other scripts read through the
 * static share set in Awake. Start also resets the daily video counters.
 */
using UnityEngine;
using System;
using System.Globalization;

public class GameManager : MonoBehaviour {
    public static GameManager share = null;

    public TaskProfile currentTask;
    public LevelProfile currentLevel;
    public int fromLevel;
    public int toLevel;

    public ControllerMode playMode = ControllerMode.None;
    public SingleType singleModeType = SingleType.NONE;
    public SingleTargetType singleTargetType = SingleTargetType.None;
    public int sceneID = 1;

    private void Awake() {
        share = this;
    }

	// Use this for initialization
	private void Start () {
        ResetVideoTimes();
	}

    private void ResetVideoTimes() {
        String timeStr = PlayerPrefs.GetString("Video_Tomorrow", String.Empty);
        DateTime resetDate = System.DateTime.Today;
        if (timeStr != String.Empty) {
            // An unreadable date reads as long past, so the counters reset.
            DateTime.TryParse(timeStr, CultureInfo.InvariantCulture, DateTimeStyles.None, out resetDate);
        }

        // 获取当前日期
        DateTime today = System.DateTime.Today;

        // 时间差
        TimeSpan span = today - resetDate;

        int totalSeconds = (int)span.TotalSeconds;

        // The counters reset once today reaches the stored date. With nothing stored, resetDate is
        // today and the span is 0, so a first run resets too. Storing tomorrow's date keeps the
        // counters until the next day.
        if (totalSeconds >= 0) {
            PlayerPrefs.SetInt("CoinVideoTimes", 0);
            PlayerPrefs.SetInt("CashVideoTimes", 0);
            PlayerPrefs.SetString("Video_Tomorrow", today.AddDays(1).ToString(CultureInfo.InvariantCulture));
        }
    }
}
