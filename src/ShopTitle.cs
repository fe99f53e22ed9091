/*
 * Sets the title image to this panel's sprite and resizes it to that sprite's native size each
 * time the panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopTitle : MonoBehaviour
{
    public Image _titleImage;
    public Sprite _titleSprite;

	void OnEnable () {
        _titleImage.sprite = _titleSprite;
        _titleImage.SetNativeSize();
    }
}
