/*
 * Controls the hoop's bonus. A weighted random draw picks one of five outcomes: three score tiers,
 * a ball bonus and a time bonus. It then fades in the edge tint and bonus icon and tints the hit
 * particles to match. The static share points at the last instance to wake, and EventBonusShow
 * tells listeners whenever the bonus appears or is cleared. BonusType and BonusValue read NONE and
 * 0 except between a ShowBonus draw that hits a slot and the next HideBonus. _probs must be
 * filled, through SetPercent or the inspector, before ShowBonus runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class HoopCore : MonoBehaviour
{
    public static HoopCore share;
    /// <summary>
    /// Starts as an empty lambda, so raising it with no subscribers does nothing instead of
    /// throwing.
    /// </summary>
    [HideInInspector] public static Action<bool> EventBonusShow = (a =>
    {
    });

    private HoopBonusType _bonusType;
    private int _value;
    private bool _isShowing;
    [HideInInspector]
    public int _scorePercent; // probability
    [HideInInspector]
    public int _ballPercent;
    [HideInInspector]
    public int _timePercent;

    /// <summary>
    /// Five weights read as slots out of 100 by ShowBonus. A draw above their total matches no slot
    /// and leaves the type, value and sprite as they were.
    /// </summary>
    public int[] _probs;
    public Image _hoopEdge;
    /// <summary>
    /// Indexed by the intensity 0 to 2 chosen in ShowBonus, so it needs at least three entries.
    /// </summary>
    public Color[] _edgeColors;
    public Image _bonusImage;
    /// <summary>
    /// Indexed by the same slot number as _probs, so it needs an entry for each slot that can be
    /// hit.
    /// </summary>
    public Sprite[] _bonusSprites;
    public Transform _playerTargetPos;
    public ParticleSystem[] _goalEffects;
    public ParticleSystem _hitEffect;

    public HoopBonusType BonusType
    {
        get
        {
            return _bonusType;
        }
    }

    public int BonusValue { get { return _value; } }

    public bool IsBonusShow
    {
        get { return _isShowing; }
    }

    public Vector3 PlayerPosition
    {
        get
        {
            return _playerTargetPos.position;
        }
    }

    private void Awake()
    {
        share = this;
    }

    // Use this for initialization
    void Start()
    {
        HideBonus();
    }

    public void SetPercent(int p1, int p2, int p3)
    {
        _scorePercent = p1;
        _ballPercent = p2;
        _timePercent = p3;
        // Index 0-2 are the three score tiers, each taking a third of p1; 3 is ball, 4 is time.
        // The last tier takes what integer division leaves, so p1=10 gives 3,3,4.
        _probs = new int[5] { p1 / 3, p1 / 3, p1 - p1 / 3 * 2, p2, p3 };
    }

    /// <summary>
    /// Takes the caller's array as is, with no length check; ShowBonus only reacts to slots 0 to 4.
    /// </summary>
    public void SetPercent(int[] probs)
    {
        _probs = probs;
    }

    public void ShowBonus()
    {
       // A bonus already on screen is kept; a new draw happens only after HideBonus has cleared
       // it.
       if (_isShowing)
        {
            return;
        }

        _isShowing = true;
        EventBonusShow(true);

        int intensityIndex = 0;
        // The int overload excludes the upper bound, so r runs from 1 to 100.
        int r = UnityEngine.Random.Range(1, 101);

        int sum = 0;
        for (int i = 0; i < _probs.Length; ++i)
        {
            sum += _probs[i];
            // Each slot covers the values above the previous running total up to the new total.
            // Weights 3,3,4,20,10 give slots 1-3, 4-6, 7-10, 11-30 and 31-40, so r=25 picks the
            // ball bonus and r=55 picks nothing.
            bool inSlot = r > (sum - _probs[i]) && r <= sum;

            if (i == 0 && inSlot)
            {
                _bonusType = HoopBonusType.SCORE;
                intensityIndex = 0;
                _value = 2;
                _bonusImage.sprite = _bonusSprites[i];
            }

            if(i == 1 && inSlot)
            {
                _bonusType = HoopBonusType.SCORE;
                intensityIndex = 1;
                _value = 4;
                _bonusImage.sprite = _bonusSprites[i];
            }

            if(i == 2 && inSlot)
            {
                _bonusType = HoopBonusType.SCORE;
                intensityIndex = 2;
                _value = 6;
                _bonusImage.sprite = _bonusSprites[i];
            }

            if(i == 3 && inSlot)
            {
                _bonusType = HoopBonusType.BALL;
                intensityIndex = 1;
                _value = 1;
                _bonusImage.sprite = _bonusSprites[i];
            }

            if(i == 4 && inSlot)
            {
                _bonusType = HoopBonusType.TIME;
                intensityIndex = 0;
                _value = 5;
                _bonusImage.sprite = _bonusSprites[i];
            }
        }

        // Both images are set to alpha 0 first and then faded to 1 over 0.2 seconds, so they
        // appear from invisible whatever alpha they had.
        Color edgeColor = _edgeColors[intensityIndex];
        edgeColor.a = 0;
        Color bonusColor = _bonusImage.color;
        bonusColor.a = 0;
        _hoopEdge.color = edgeColor;
        _bonusImage.color = bonusColor;
        _hoopEdge.DOFade(1, 0.2f).SetAutoKill(true);
        _bonusImage.DOFade(1, 0.2f).SetAutoKill(true);

        // The hit particles take the same tier colour at full alpha.
        edgeColor.a = 1;
        ParticleSystem.MainModule main = _hitEffect.main;
        main.startColor = edgeColor;
    }

    /// <summary>
    /// Hides the bonus after t multiplied by Time.timeScale seconds, unless it was already hidden
    /// in the meantime.
    /// </summary>
    IEnumerator TimeToHide(int t)
    {
        yield return new WaitForSeconds(t * Time.timeScale);

        if (_isShowing)
        {
            HideBonus();
        }
    }

    /// <summary>
    /// Makes both images transparent but keeps their colours, and clears the type and value so
    /// later reads see NONE and 0. Start calls this so the hoop begins with no bonus.
    /// </summary>
    public void HideBonus()
    {
        _isShowing = false;
        EventBonusShow(false);

        Color edgeColor = _hoopEdge.color;
        Color bonusColor = _bonusImage.color;
        _hoopEdge.color = new Color(edgeColor.r, edgeColor.g, edgeColor.b, 0);
        _bonusImage.color = new Color(bonusColor.r, bonusColor.g, bonusColor.b, 0);

        _bonusType = HoopBonusType.NONE;
        _value = 0;
    }

    /// <summary>
    /// index must be within _goalEffects.
    /// </summary>
    public void PlayGoalEffect(int index)
    {
        _goalEffects[index].Play();
    }

    /// <summary>
    /// Hit particles play only while a bonus is showing.
    /// </summary>
    public void PlayHitEffect()
    {
        if(_isShowing)
                _hitEffect.Play();
    }
}
