/*
 * Shows a message and passes confirm or cancel presses, each after a button sound, to callbacks
 * that receive the dialog's GameObject. Confirm leaves the dialog open for its listener to handle.
 * Cancel hides the dialog first, which destroys it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ConfirmDialog : MonoBehaviour
{
    public Text _content;
    private Action<GameObject> _confirmListener;
    private Action<GameObject> _cancelListener;

    private void OnDisable()
    {
        // Deactivating the dialog destroys it, so a hidden dialog cannot be shown again. Unity
        // defers Destroy to the end of the frame, so the cancel listener still gets a live object.
        Destroy(gameObject);
    }

    // Use this for initialization
    private void Start()
    {
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        var rt = gameObject.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(4f, 4f);
    }

    public void SetContent(string desc)
    {
        _content.text = desc;
    }

    public void AddConfirmListener(Action<GameObject> listener)
    {
        // Each call replaces the earlier listener rather than adding another.
        _confirmListener = listener;
    }

    public void AddCancelListener(Action<GameObject> listener)
    {
        _cancelListener = listener;
    }

    public void ConfirmCallback()
    {
        GameSoundController.share.PlayButton();
        if (_confirmListener!=null)
        {
            _confirmListener(gameObject);
        }
    }

    public void CancelCallBack()
    {
        GameSoundController.share.PlayButton();
        gameObject.SetActive(false);
        if (_cancelListener!=null)
        {
            _cancelListener(gameObject);
        }
    }
}
