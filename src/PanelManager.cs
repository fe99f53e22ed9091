/*
 * Tracks one main panel and one sub panel, each an Animator driven by an "Open" bool. Opening a
 * main panel activates it, draws it on top, closes the previous one, and remembers the selected UI
 * object to restore on close. Closing clears the bool, and a coroutine disables the object once
 * its animator reaches the "Closed" state, or at once without a controller. If the bool is set
 * again meanwhile, the object stays active. OnEnable computes the parameter hash that every open
 * and close uses.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using EventSystem = UnityEngine.EventSystems.EventSystem;
using Object = UnityEngine.Object;

public class PanelManager : MonoBehaviour
{
	/// <summary>
	/// Opened each time the manager is enabled, if set.
	/// </summary>
	public Animator initiallyOpen;

	private int m_OpenParameterId;
	private Animator m_Open;
	private Animator m_SubOpen;
	private GameObject m_PreviouslySelected;

	private const string k_OpenTransitionName = "Open";
	private const string k_ClosedStateName = "Closed";

	public void OnEnable()
	{
		m_OpenParameterId = Animator.StringToHash(k_OpenTransitionName);

		if (initiallyOpen == null)
		{
			return;
		}

		OpenPanel(initiallyOpen);
	}

	public void OpenPanel(Animator anim)
	{
		// Reopening the current panel, or passing null, does nothing.
		if (m_Open == anim || anim == null)
		{
			return;
		}

		anim.gameObject.SetActive(true);
		// The selection is read before CloseCurrent, which restores the older saved selection. It
		// is stored afterwards so that restore still uses the old value.
		var newPreviouslySelected = EventSystem.current.currentSelectedGameObject;
		anim.transform.SetAsLastSibling();

		CloseCurrent();

		m_PreviouslySelected = newPreviouslySelected;

		m_Open = anim;

		// A panel without a controller is only activated; the bool is set only when a controller
		// exists.
		if (m_Open.runtimeAnimatorController != null)
		{
			m_Open.SetBool(m_OpenParameterId, true);
		}

		var go = FindFirstEnabledSelectable(anim.gameObject);

		SetSelected(go);
	}

	/// <summary>
	/// Sub panels are tracked apart from the main panel, and only one is open at a time. A sub
	/// panel whose object is already active is ignored; the recorded one that has hidden itself
	/// opens again.
	/// </summary>
	public void OpenSubPanel(Animator anim)
	{
		if (anim == null || anim.gameObject.activeSelf)
		{
			return;
		}
		// If the recorded panel is the one being reopened, the record is cleared first. Otherwise
		// CloseCurrentSubPanel would close it again right after it is activated.
		if (anim == m_SubOpen)
		{
			m_SubOpen = null;
		}
		anim.gameObject.SetActive(true);
		anim.transform.SetAsLastSibling();
		CloseCurrentSubPanel();
		m_SubOpen = anim;

		if (anim.runtimeAnimatorController != null)
		{
			anim.SetBool(m_OpenParameterId, true);
		}
	}

	public void CloseSubPanel(Animator anim)
	{
		if (anim == null || !anim.gameObject.activeSelf)
		{
			return;
		}

		if (anim.runtimeAnimatorController != null)
		{
			anim.SetBool(m_OpenParameterId, false);
		}
		StartCoroutine(DisablePanelDelayed(anim));

		// The record is cleared whichever sub panel was passed in.
		m_SubOpen = null;
	}

	public void CloseCurrentSubPanel()
	{
		if (m_SubOpen != null)
		{
			CloseSubPanel(m_SubOpen);
		}
	}

	public void ButtonClick()
	{
		GameSoundController.share.PlayButton();
	}

	private static GameObject FindFirstEnabledSelectable(GameObject gameObject)
	{
		GameObject go = null;
		// Inactive children are included in the search, but the check below skips them. The result
		// is the first active, interactable selectable in hierarchy order, or null.
		var selectables = gameObject.GetComponentsInChildren<Selectable>(true);
		foreach (var selectable in selectables)
		{
			if (!selectable.IsActive() || !selectable.IsInteractable())
			{
				continue;
			}

			go = selectable.gameObject;
			break;
		}

		return go;
	}

	public void CloseCurrent()
	{
		if (m_Open == null)
		{
			return;
		}

		if (m_Open.runtimeAnimatorController != null)
		{
			m_Open.SetBool(m_OpenParameterId, false);
		}

		// The remembered selection is restored while the panel is still active.
		SetSelected(m_PreviouslySelected);
		StartCoroutine(DisablePanelDelayed(m_Open));

		m_Open = null;
	}

	public void CloseCurrentImmediate()
	{
		if (m_Open == null)
		{
			return;
		}

		// Closes without animation and without restoring the selection.
		m_Open.gameObject.SetActive(false);
		m_Open = null;
	}

	IEnumerator DisablePanelDelayed(Animator anim)
	{
		var closedStateReached = false;
		var wantToClose = true;

		if (anim.runtimeAnimatorController != null)
		{
			// Checks at the end of each frame. It stops once the animator sits in "Closed" outside
			// a transition, or once the Open bool is true again because the panel was reopened.
			while (!closedStateReached && wantToClose)
			{
				if (!anim.IsInTransition(0))
				{
					closedStateReached = anim.GetCurrentAnimatorStateInfo(0)
						.IsName(k_ClosedStateName);
				}

				wantToClose = !anim.GetBool(m_OpenParameterId);

				yield return new WaitForEndOfFrame();
			}
		}

		if (wantToClose)
		{
			anim.gameObject.SetActive(false);
		}

		yield return 0;
	}

	private void SetSelected(GameObject go)
	{
		EventSystem.current.SetSelectedGameObject(go);

		// With a StandaloneInputModule the new selection is kept; with any other input module it
		// is cleared right after being set.
		var standaloneInputModule = EventSystem.current.currentInputModule as StandaloneInputModule;
		if (standaloneInputModule != null)
		{
			return;
		}
		//if we are using the new unity UI (e.g. EventSystems + UI.Selectable),
		//not clearing the selected object will prevent the panel buttons from functioning.
		EventSystem.current.SetSelectedGameObject(null);
	}
}
