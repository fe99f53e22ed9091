using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Horizontal pager: pages sit side by side under the view, one page width apart. A horizontal
/// swipe longer than a tenth of the screen width turns one page.
/// </summary>
public class PageView : MonoBehaviour
{
	public Action<int> OnPageChanged = i => { };

	public float _pageWidth = 640;

	private List<GameObject> _pages = new List<GameObject>();
	private int _current;
	private Vector3 _beginPos;

	public void InitPageWithList(List<GameObject> pages)
	{
		_pages = pages;
		for (int i = 0; i < _pages.Count; i++)
		{
			_pages[i].transform.SetParent(transform, false);
			_pages[i].transform.localPosition = new Vector3(i * _pageWidth, 0, 0);
		}
	}

	public List<GameObject> GetPageList()
	{
		return _pages;
	}

	public void SetPage(int index, bool animate)
	{
		_current = Mathf.Clamp(index, 0, System.Math.Max(0, _pages.Count - 1));
		Vector3 pos = new Vector3(-_current * _pageWidth, 0, 0);
		transform.DOKill();
		if (animate)
		{
			transform.DOLocalMove(pos, 0.3f);
		}
		else
		{
			transform.localPosition = pos;
		}
		OnPageChanged(_current);
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			_beginPos = Input.mousePosition;
		}
		else if (Input.GetMouseButtonUp(0))
		{
			float dx = Input.mousePosition.x - _beginPos.x;
			if (Mathf.Abs(dx) > 0.1f * Screen.width)
			{
				// A swipe to the left shows the next page.
				SetPage(dx < 0 ? _current + 1 : _current - 1, true);
			}
		}
	}
}
