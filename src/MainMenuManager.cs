/*
 * Holds which menu should open next, reachable through the static share. Start sets it to Main,
 * and MenuSceneCore reads it to pick the opening panel.
 */
using UnityEngine;

public enum MenuType
{
    Main,
    CSMath,
    COMMath,
    CrazyMath,
    Missions,
    ClassicSelect,
    SinglePalyer
}

public class MainMenuManager : MonoBehaviour
{
    public static MainMenuManager share;
    public MenuType currentMenu;

    private void Awake()
    {
        share = this;
    }
    // Use this for initialization
    void Start()
    {
        currentMenu = MenuType.Main;
    }
}
