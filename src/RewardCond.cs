/*
 * Tallies score and goal counts for one game and turns them into a coin reward.
 */
using UnityEngine;


public class RewardCond {
    public int score;
    public int clearGoals;
    public int hoopGoals;

    public void ResetCond() {
        score = 0;
        clearGoals = 0;
        hoopGoals = 0;
    }

    public int GetReward() {
        // Score is halved with integer division. Score 25 with 3 clear and 2 hoop goals gives 12 +
        // 6 + 10 = 28.
        return (score / 2) + (2 * clearGoals) + (5 * hoopGoals);
    }
}
