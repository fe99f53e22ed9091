/*
 * Pop-up text dialog that destroys itself once hidden: SetText fills the message, and CloseDialog
 * plays the button sound and deactivates the dialog, which triggers the destroy.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TextDialogPanel : MonoBehaviour, IPointerClickHandler
{
    public Text _tipsText;

    private void OnDisable()
    {
        Destroy(gameObject);
    }

    void Start()
    {
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        RectTransform rt = gameObject.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(4f, 4f);
    }

    public void SetText(string text)
    {
        _tipsText.text = text;
    }

    public void CloseDialog()
    {
        GameSoundController.share.PlayButton();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Empty handler, so a click is caught here and does not reach a parent's click handler.
    /// </summary>
    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
    }
}
