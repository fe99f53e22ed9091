/*
 * Serializable settings for one level: time and ball limits, target type and amount, mode, and
 * bonus data. Finished and GetBonus store per-level flags in PlayerPrefs as boolean strings keyed
 * by id, so id must be set before they are used, as Level's Awake does. Describe builds a
 * rich-text goal sentence with the target number and a mode suffix, while Desc gives a short label
 * without the number. GetClone copies a profile and gives the copy levelId -1.
 */
using UnityEngine;


[System.Serializable]
public class LevelProfile
{
    public static LevelProfile main;

    public int levelId;

    public int id;
    public int limitTime;
    public int limitBall;
    public LevelTargetType targetType;
    public int target;
    public int bonusCount;
    public SingleType singleType = SingleType.NONE;

    /// <summary>
    /// The default is five entries of 20 each, which sum to 100.
    /// </summary>
    public int[] bonusProb = { 20, 20, 20, 20, 20 };
    public LevelBonusType bonusType = LevelBonusType.None;

    public LevelProfile GetClone()
    {
        // The clone is shallow, so it shares the bonusProb array with the original.
        LevelProfile profile = (LevelProfile)this.MemberwiseClone();

        // A copy always carries levelId -1, whatever value the original has.
        profile.levelId = -1;
        return profile;
    }

    public bool Finished
    {
        set
        {
            // bool.ToString writes "True" or "False", which bool.Parse reads back regardless of
            // case.
            PlayerPrefs.SetString("Level_" + this.id.ToString(), value.ToString());
        }
        get
        {
            string finished = PlayerPrefs.GetString("Level_" + this.id.ToString(), "false");
            // A missing key yields "false", so a level never saved reads as not finished; a stored
            // string that is not a boolean word makes Parse throw. GetBonus follows the same rule.
            return bool.Parse(finished);
        }
    }

    public bool GetBonus
    {
        set
        {
            PlayerPrefs.SetString("Level_GetBonus_" + this.id.ToString(), value.ToString());
        }
        get
        {
            string getBonus = PlayerPrefs.GetString("Level_GetBonus_" + this.id.ToString(), "false");
            return bool.Parse(getBonus);
        }
    }

    #region 追加
    //6. "Clear <n> scoring passes in a row" The user needs to shoot clear passes <n> number of times in a row.
    //TargetType: ClearCombos
    //7. "Score <n> goals in a row" A combo streak is achieved by scoring successful passes one after another. The Target number is the number of passes in a row to achieve.
    //TargetType: MaxCombos
    //"Score <n> times with a  +<?>p bonus effect" Target number is the number of times scoring with a <?>p bonus points.
    //TargetType: Bonus_2p/4p/6p
    #endregion
    public string Describe()
    {
        string rtn = string.Empty;
        // The number is wrapped in a color tag with a space on each side: with target 30 and
        // ScoreAtLeast the text starts "Reach score above <color=#c3ff55>30</color> points".
        string targetDesc = " <color=#c3ff55>" + this.target + "</color> ";
        // A target type without a case adds no goal text, and only the mode suffix follows.
        switch (this.targetType)
        {
            case LevelTargetType.ScoreAtLeast:
                rtn = rtn + "Reach score above" + targetDesc + "points";
                break;
            case LevelTargetType.ScoreExactly:
                rtn = rtn + "Reach exact score of" + targetDesc + "points";
                break;
            case LevelTargetType.Bonus:
                rtn = rtn + "Score with any bonus effects" + targetDesc + "times";
                break;
            case LevelTargetType.Bonus_2P:
                rtn = rtn + "Score a goal with 2 points bonus" + targetDesc + "times";
                break;
            case LevelTargetType.Bonus_4P:
                rtn = rtn + "Score a goal with 4 points bonus" + targetDesc + "times";
                break;
            case LevelTargetType.Bonus_6P:
                rtn = rtn + "Score a goal with 6 points bonus" + targetDesc + "times";
                break;
            case LevelTargetType.Bonus_Ball:
                rtn = rtn + "Score a goal with extra ball bonus" + targetDesc + "times";
                break;
            case LevelTargetType.Bonus_Time:
                rtn = rtn + "Score a goal with extra time bonus" + targetDesc + "times";
                break;
            case LevelTargetType.GoalsAtLeast:
                rtn = rtn + "Score goals at least" + targetDesc + "times";
                break;
            case LevelTargetType.ClearGoalsAtLeast:
                rtn = rtn + "Perfect shot at least" + targetDesc + "times";
                break;
            case LevelTargetType.HoopGoals:
                rtn = rtn + "Hit backboard & goals" + targetDesc + "times";
                break;
            case LevelTargetType.MaxCombos:
                rtn = rtn + "Score goals" + targetDesc + "combos";
                break;
            case LevelTargetType.ClearCombos:
                rtn = rtn + "Perfect shot" + targetDesc + "combos";
                break;
            case LevelTargetType.FailedShots:
                rtn = rtn + "Failed shoot not more than" + targetDesc + "times";
                break;
        } /// end switch

        // The mode suffix comes after the goal and NONE adds nothing, so a ScoreAtLeast level in
        // ARCADE ends with "points in arcade mode".
        switch (this.singleType)
        {
            case SingleType.CHALLENGE:
                rtn += " in challenge mode";
                break;

            case SingleType.ARCADE:
                rtn += " in arcade mode";
                break;

            case SingleType.TIME_ATTACK:
                rtn += " in time attack mode";
                break;

            case SingleType.NOT_MISS:
                rtn += " in not miss mode";
                break;

            case SingleType.FREE_THROW:
                rtn += " in free throw mode";
                break;

            case SingleType.THREE_POINT:
                rtn += " in 3 point mode";
                break;

            default: // SingleType.NONE:
                break;
        } /// end switch

        return rtn;
    }

    public string Desc()
    {
        string rtn = string.Empty;
        // The label has no target number. FailedShots, which Describe covers, has no case here and
        // returns an empty string, as does any other type without a case.
        switch (this.targetType)
        {
            case LevelTargetType.ScoreAtLeast:
                rtn += "Score at least";
                break;
            case LevelTargetType.ScoreExactly:
                rtn += "Exactly score";
                break;
            case LevelTargetType.Bonus:
                rtn += "Collect any bonus";
                break;
            case LevelTargetType.Bonus_2P:
                rtn += "Collect +2P bonus";
                break;
            case LevelTargetType.Bonus_4P:
                rtn += "Collect +4P bonus";
                break;
            case LevelTargetType.Bonus_6P:
                rtn += "Collect +6P bonus";
                break;
            case LevelTargetType.Bonus_Ball:
                rtn += "Collect ball bonus";
                break;
            case LevelTargetType.Bonus_Time:
                rtn += "Collect time bonus";
                break;
            case LevelTargetType.GoalsAtLeast:
                rtn += "Score goals at least";
                break;
            case LevelTargetType.ClearGoalsAtLeast:
                rtn += "Perfect shot at least";
                break;
            case LevelTargetType.HoopGoals:
                rtn += "Hit backboard & goals";
                break;
            case LevelTargetType.MaxCombos:
                rtn += "Score goals combos";
                break;
            case LevelTargetType.ClearCombos:
                rtn += "Perfect shot combos";
                break;
        } /// end switch

        return rtn;

    }
}
