/*
 * Hides every level button on wake, then Init shows one button per level on this page, numbers it
 * from the page id and hooks it to the journey panel's click callback.
 */
using UnityEngine;

public class LevelPage : MonoBehaviour
{
    public LevelButton[] _buttons;

    private int _pageId;

    private void Awake()
    {
        foreach (var button in _buttons)
        {
            button.gameObject.SetActive(false);
        }
    }

    public void Init(int id, int levelCount)
    {
        _pageId = id;
        var count = Mathf.Clamp(levelCount, 0, _buttons.Length);
        for (var i = 0; i < count; i++)
        {
            // Page ids start at 1, so page 1 slot 0 is level 1.
            int levelId = (_pageId - 1) * JourneyPanel.LevelsPerPage + i + 1;
            _buttons[i].gameObject.SetActive(true);
            _buttons[i].SetLevel(levelId);
            _buttons[i].AddClickListener(JourneyPanel.share.LevelClickCallback);
        }
    }
}
