/*
 * Displays a level's name, description and target, with the current progress shown highlighted
 * over the target count.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelTargetPanel : MonoBehaviour
{
    public Text levelNameText;

    public Text levelTargetDesText;

    public Text levelTargetText;

    private LevelProfile _pf;

    public void InitWithLevel(LevelProfile pf)
    {
        _pf = pf;
        levelNameText.text = "Stage " + pf.id;
        levelTargetDesText.text = pf.Desc();
        RefreshTarget(0);
    }

    /// <summary>
    /// InitWithLevel must run first to store the profile; progress 3 with target 10 shows 3/10.
    /// </summary>
    public void RefreshTarget(int progress)
    {
        levelTargetText.text = "<color=#fadd07>" + progress.ToString() + "</color>/" + _pf.target;
    }
}
