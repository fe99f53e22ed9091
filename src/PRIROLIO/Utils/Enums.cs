/*
 * Declares the game's shared enumerations for game and controller modes, task and level goals,
 * reward and money kinds, knockout stages, goal kinds and shot positions, plus a Side enum scoped
 * to PRIROLIO.Utils.
 */
using System;
using UnityEngine;

public enum GameType
{
	CLASSIC = 0,
	SINGLE,
	OLYMPIC,
	DAILY
}

public enum ShootorType
{
	PLAYER,
	COMPETITOR
}
public enum ControllerMode
{
	/// <summary>
	/// None is -1 so that the first real mode, NewGuide, takes the value 0.
	/// </summary>
	None = -1,
	NewGuide,
	Classic,
	Tourament,
	Single,
	Online
}

public enum SingleTargetType
{
	None = -1,
    Task = 0,
    Level = 1
}

/// <summary>
/// Values match LevelTargetType one for one (0 to 14), so an integer cast between the two keeps the
/// same goal.
/// </summary>
public enum TaskTargetType
{
    None = 0,
    ScoreAtLeast = 1,
    ScoreExactly = 2,
    GoalsAtLeast = 3,
    ClearGoalsAtLeast = 4,
    HoopGoals = 5,
    MaxCombos = 6,
    ClearCombos = 7,
    Bonus = 8,
    Bonus_2P = 9,
    Bonus_4P = 10,
    Bonus_6P = 11,
    Bonus_Ball = 12,
    Bonus_Time = 13,
    FailedShots = 14
}

public enum TaskBonusType
{
	None = -1,
	Coin = 0,
	Cash,
	Xp
}

public enum LevelTargetType
{
    None = 0,
    ScoreAtLeast = 1,
    ScoreExactly = 2,
    GoalsAtLeast = 3,
    ClearGoalsAtLeast = 4,
    HoopGoals = 5,
    MaxCombos = 6,
    ClearCombos = 7,
    Bonus = 8,
    Bonus_2P = 9,
    Bonus_4P = 10,
    Bonus_6P = 11,
    Bonus_Ball = 12,
    Bonus_Time = 13,
    FailedShots = 14
}

public enum LevelStatus
{
	LOCK = 0,
	UNLOCK,
	PASSED
}

public enum LevelBonusType
{
	None = -1,
	Coin = 0,
	Cash,
	Xp
}

public enum CSStatus
{
	NONE = 0,
	QUARTERFINAL,
	SEMIFINAL,
	FINAL,
	END
}

public enum ChallengeState
{
	NEW = 0,
	CONTINUE,
	SUCCESS,
	FAILED
}

public enum MoneyType
{
    /// <summary>
    /// None is -1, leaving Coin as 0 and Cash as 1.
    /// </summary>
    None = -1,
    Coin,
    Cash
}

public enum GoalType
{
    NORMAL,
    CLEAR,
    HOOP
}

public enum PositionDirection
{
    CENTER,
    LEFT,
    RIGHT
}

public enum GameModel
{
    NONE,
    TIME,
    COUNT
}

public enum SingleType
{
	NONE = -1,
    CHALLENGE,
    ARCADE,
    TIME_ATTACK,
    NOT_MISS,
    FREE_THROW,
    THREE_POINT
}
public enum HoopBonusType
{
	NONE = 0,
	SCORE,
	BALL,
	TIME
}

namespace PRIROLIO.Utils
{

    public enum Side
    {
        Null,
        Top,
        Bottom,
        Right,
        Left,
        TopRight,
        TopLeft,
        BottomRight,
        BottomLeft
    }
}
