/*
 * Holds one LevelProfile, currentLevel, reachable through the static share set in Awake.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{

    //--------
    public static LevelManager share;

    public LevelProfile currentLevel;

    private void Awake()
    {
        share = this;
    }
}
