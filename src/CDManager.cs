/*
 * Runs a cooldown that survives restarts: StartCD saves the current wall-clock time in PlayerPrefs
 * under _name, and on Start LocalCD reads it back to resume the countdown. While the cooldown
 * runs, the remaining time is measured with Time.time against _startCD.
 */
using UnityEngine;

public class CDManager : MonoBehaviour {

    public float _CD;
    public string _name;
    private float _startCD;
    private bool _isInCD;


	void Start () {
        InitCD();
	}
	
    public void InitCD()
    {
        LocalCD();
    }

    /// <summary>
    /// Formats seconds as minutes and seconds, e.g. 125.7 gives 2 and 5, so "02:05".
    /// </summary>
    public static string TransToDataTime(float lastTime)
    {
        int m = (int)(lastTime / 60);
        int s = (int)(lastTime % 60);
        return string.Format("{0:D2}:{1:D2}", m, s);
    }

    public void StartCD()
    {
        _isInCD = true;
        _startCD = Time.time;
        System.DateTime now = System.DateTime.Now;
        string str = now.ToString(System.Globalization.CultureInfo.InvariantCulture);
        PlayerPrefs.SetString(_name, str);
    }

    public bool IsInCD()
    {
        return _isInCD;
    }

    /// <summary>
    /// Can go below zero once the cooldown has elapsed; only CheckCD clears _isInCD.
    /// </summary>
    public float GetLeftTime()
    {
        if (_isInCD)
            return _CD - (Time.time - _startCD);
        else
            return 0;
    }

    public bool CheckCD()
    {
        if (_isInCD)
        {
            float leftTime = _CD - (Time.time - _startCD);
            if (leftTime <= 0)
                _isInCD = false;
        }
        return _isInCD;
    }

    void LocalCD()
    {
        System.DateTime now = System.DateTime.Now;
        string startTimeString = PlayerPrefs.GetString(_name, string.Empty);
        // No saved start time means the cooldown was never started.
        if (startTimeString == string.Empty)
        {
            _isInCD = false;
            return;
        }
        System.DateTime startTime = System.Convert.ToDateTime(startTimeString, System.Globalization.CultureInfo.InvariantCulture);
        System.TimeSpan span = now - startTime;
        float passTime = (float)span.TotalSeconds;

        if (passTime >= _CD)
        {
            _isInCD = false;
        }
        else
        {
            _isInCD = true;
            // Backdates the start by the real time already passed, e.g. _CD 300 and passTime 120
            // leave 180 seconds.
            _startCD = Time.time - passTime;
        }
    }

}
