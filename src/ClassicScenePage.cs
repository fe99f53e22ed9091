/*
 * One card of a classic stage that flips between a front and a back side with a two-part rotation
 * tween. InitPage fills the sprites by stage index and sets the texts. A click on the back only
 * flips the card to the front. A click on the front calls the listener set through
 * AddClickListener with the card's index. Without a listener, it opens the match panel itself
 * through the panel manager found in Start.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClassicScenePage : MonoBehaviour, IPointerClickHandler
{
	private PanelManager menuMgr;
	private Animator matchPage;

	public GameObject _frontSide;
	public GameObject _backSide;
	public Image _titleImage;
	public Image _frontImage;
	public Image _moneyImage1;
	public Image _moneyImage2;
	public Text _moneyCountText;
	public Text _payText;
	public Text _onlineText;
	public Image _backImage;
	public Text _descText;


	public Sprite[] _titleSprites;
	public Sprite[] _frontSprites;
	public Sprite[] _backSprites;

	// index determines content
	private int _index = 0;
	/// <summary>
	/// When set, it takes over the click completely, and the built-in opening of the match panel is
	/// skipped.
	/// </summary>
	private Action<int> _clickListener;

	void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
	{
		// While the back is showing, a click only turns the card and does not select the stage.
		if (_backSide.activeSelf)
		{
			TurnToFront();
			return;
		}
		OnClick(gameObject);
	}


	void OnClick(GameObject obj)
	{
		if (_clickListener != null)
		{
			_clickListener(_index);
			return;
		}
		// Both are null until Start has found them; a click before then does nothing.
		if (menuMgr == null || matchPage == null)
		{
			return;
		}
		menuMgr.OpenPanel(matchPage);
		matchPage.GetComponent<ClassicMatchPanel>().SetIndex(_index);
	}

	// Use this for initialization
	void Start()
	{
		// Looked up by name; if Canvas or either child is missing, this throws
		// NullReferenceException.
		GameObject canvas = GameObject.Find("Canvas");

		menuMgr = canvas.transform
			.Find("MenuManager").gameObject.GetComponent<PanelManager>();
		matchPage = canvas.transform
			.Find("Classic_Match").gameObject.GetComponent<Animator>();
	}

	public void InitPage(int index)
	{
		_index = index;
		// One index is used for all three sprite arrays, so each needs an entry for every stage
		// index.
		_titleImage.sprite = _titleSprites[index];
		_titleImage.SetNativeSize();
		_frontImage.sprite = _frontSprites[index];
		_backImage.sprite = _backSprites[index];
	}

	/// <summary>
	/// Fills the card: fee and prize on the front, the description on the back.
	/// </summary>
	public void InitPage(int index, int fee, int prize, int online, string desc)
	{
		InitPage(index);
		_payText.text = fee.ToString("N0");
		_moneyCountText.text = prize.ToString("N0");
		_onlineText.text = online.ToString();
		_descText.text = desc;
	}

	public void AddClickListener(Action<int> listener)
	{
		_clickListener = listener;
	}

	public void TurnToBack()
	{
		if (_backSide.activeSelf)
		{
			return;
		}

		// Rotates edge-on to -90° first and swaps the active side while it cannot be seen. It then
		// continues to -180° so the back faces the viewer.
		transform.DOLocalRotate(new Vector3(0f, -90f, 0f), 0.2f)
			.OnComplete(() =>
			{
				_frontSide.SetActive(false);
				_backSide.SetActive(true);
				transform.DOLocalRotate(new Vector3(0f, -180f, 0f), 0.2f);
			});
	}

	public void TurnToFront()
	{
		if (_frontSide.activeSelf)
		{
			return;
		}

		// The reverse turn: edge-on at -90°, swap the sides, then back to 0°.
		transform.DOLocalRotate(new Vector3(0f, -90f, 0f), 0.2f)
			.OnComplete(() =>
			{
				_frontSide.SetActive(true);
				_backSide.SetActive(false);
				transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.2f);
			});
	}
}
