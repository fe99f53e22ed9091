/*
 * Slides the dialog to its local origin with an elastic ease over half a second, ignoring time
 * scale, then destroys it after a short delay.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class MessageDialog : MonoBehaviour {

	public Image dialog;
	public Text message;

	private void Start () {
		Tweener tweener = dialog.rectTransform.DOLocalMove(Vector3.zero, 0.5f);
		tweener.SetUpdate (true);
		tweener.SetEase (Ease.OutElastic);
		tweener.OnComplete (() => {
			StartCoroutine(Timer());
		});
	}

	IEnumerator Timer()
	{
		yield return new WaitForSeconds (Time.timeScale);
		Destroy (gameObject);
	}

	public void SetContent (string content) {
		message.text = content;	
	}

}
