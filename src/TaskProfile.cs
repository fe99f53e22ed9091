/*
 * Describes one task: its mode, goal type, target, bonus and skip cost. Finished and bonus-claimed
 * flags are stored in PlayerPrefs under keys built from id. Describe turns the target type and
 * mode into display text.
 */
using UnityEngine;

[System.Serializable]
public class TaskProfile
{
	// base type
	public SingleType singleType = SingleType.NONE;
	public static TaskProfile main;

	// bonus type
	public TaskBonusType bonusType = TaskBonusType.None;

	// task id
	public int taskID = 0;

	public int id = 0;

	public TaskProfile GetClone()
	{
		// A shallow copy, marked with taskID -1 so it can be told apart from the source.
		TaskProfile profile = (TaskProfile)this.MemberwiseClone();
		profile.taskID = -1;

		return profile;
	}
	
	// target number
	public TaskTargetType targetType;

	public int target = 0;

	public int bonusCount = 0;

	public int skipCost;

	public bool Finished
	{
		get
		{
			// The key uses id, not taskID, so profiles with the same id share the flag.
			string key = "Mission_" + id.ToString();
			string status = PlayerPrefs.GetString(key, "false");
			// The setter stores "True" or "False", and the default is "false". bool.Parse ignores
			// case, so both read correctly.
			return bool.Parse(status);
		}
		
		set
		{
			string key = "Mission_" + id.ToString();
			PlayerPrefs.SetString(key, value.ToString());
		}
	}
	
	public bool GetBonus
	{
		get
		{
			string key = "Mission_GetBonus_" + id.ToString();
			string status = PlayerPrefs.GetString(key, "false");
			return bool.Parse(status);
		}
		
		set
		{
			// A separate key records whether the reward was claimed, independent of Finished.
			string key = "Mission_GetBonus_" + id.ToString();
			PlayerPrefs.SetString(key, value.ToString());
		}
	}
	
	public string Describe()
	{
		string des = string.Empty;

		// The target number is wrapped in a color rich-text tag and padded with spaces on both
		// sides.
		string targetDesc = " <color=#c3ff55>" + target.ToString() + "</color> ";
		// Unlisted target types add nothing, leaving only the mode suffix or an empty string.
		switch (targetType)
		{
		case TaskTargetType.ScoreAtLeast:
			des += "Score at least" + targetDesc + "points";
			break;
		case TaskTargetType.ScoreExactly:
			des += "Exactly score" + targetDesc + "points";
			break;
		case TaskTargetType.Bonus:
			des += "Get any bonus" + targetDesc + "times";
			break;
		case TaskTargetType.Bonus_2P:
			des += "Collect +2P bonus" + targetDesc + "times";
			break;
		case TaskTargetType.Bonus_4P:
			des += "Collect +4P bonus" + targetDesc + "times";
			break;
		case TaskTargetType.Bonus_6P:
			des += "Collect +6P bonus" + targetDesc + "times";
			break;
		case TaskTargetType.Bonus_Ball:
			des += "Collect ball bonus" + targetDesc + "times";
			break;
		case TaskTargetType.Bonus_Time:
			des += "Collect time bonus" + targetDesc + "times";
			break;
		case TaskTargetType.GoalsAtLeast:
			des += "Goals at least" + targetDesc + "times";
			break;
		case TaskTargetType.ClearGoalsAtLeast:
			des += "Clear goals at least" + targetDesc + "times";
			break;
		case TaskTargetType.HoopGoals:
			des += "Hit hoop & goals" + targetDesc + "times";
			break;
		case TaskTargetType.MaxCombos:
			des += "Goals more than" + targetDesc + "combos";
			break;
		case TaskTargetType.ClearCombos:
			des += "Clear goals more than" + targetDesc + "combos";
			break;
		case TaskTargetType.FailedShots:
			des += "Failed shoot not more than" + targetDesc + "times";
			break;
		}
		
		// For example, ScoreAtLeast with target 50 in ARCADE reads "Score at least 50 points in
		// arcade mode" once the tag is rendered. NONE adds no suffix.
		switch (singleType)
		{
		case SingleType.CHALLENGE:
			des += " in challenge mode";
			break;
		case SingleType.ARCADE:
			des += " in arcade mode";
			break;
		case SingleType.TIME_ATTACK:
			des += " in time attack mode";
			break;
		case SingleType.NOT_MISS:
			des += " in not miss mode";
			break;
		case SingleType.FREE_THROW:
			des += " in free throw mode";
			break;
		case SingleType.THREE_POINT:
			des += " in 3 point mode";
			break;
		}
		
		return des;
	}
}
