/*
 * When the scene is entered with both fromLevel and toLevel at -1, it opens the reward panel, but
 * only if GameSDKManager reports a video available and RewardCore says today's rewards are not all
 * collected.
 */
using UnityEngine;

public class LevelScene : MonoBehaviour {

    public PanelManager panelMgr;

    public Animator rewardCenter;

    // Use this for initialization
    void Start()
    {

        if (GameManager.share.fromLevel == -1 && GameManager.share.toLevel == -1)
        {
            if (GameSDKManager.share.HasVideo() && !RewardCore.share.isGetAllTodayReward())
            {
                panelMgr.OpenSubPanel(rewardCenter);
            }
        }
    }
}
