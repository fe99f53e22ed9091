// Stand-in for the Unity engine: members the game calls only. Written from the game's calls,
// not from the engine's source. UI parts and the event system.
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class BaseInputModule : UIBehaviour { }

	public class StandaloneInputModule : BaseInputModule { }

	/// <summary>Exists by default.</summary>
	public class EventSystem
	{
		/// <summary>
		/// Unlike Unity, where this is null until an EventSystem is enabled.
		/// </summary>
		public static EventSystem current = new EventSystem();

		GameObject _selected;

		public GameObject currentSelectedGameObject { get { return _selected; } }

		public BaseInputModule currentInputModule { get { return null; } }

		public void SetSelectedGameObject(GameObject go) { _selected = go; }
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public Vector2 position;

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public interface IEventSystemHandler { }

	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		public float fillAmount = 1;

		/// <summary>
		/// Does nothing in this stub. Unity resizes the rect to the sprite's size.
		/// </summary>
		public void SetNativeSize() { }
	}

	public class Text : MaskableGraphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;

		public bool IsInteractable() { return interactable; }
	}

	public class Button : Selectable { }

	public class Toggle : Selectable
	{
		public bool isOn;
	}

	/// <summary>Holds its content child.</summary>
	public class ScrollRect : UIBehaviour
	{
		RectTransform _content;
		public float verticalNormalizedPosition = 1;

		public RectTransform content
		{
			get
			{
				// When no content is set, a child is made on first access, where Unity would
				// return null.
				if (_content == null)
				{
					GameObject go = new GameObject("Content");
					go.transform.SetParent(transform, false);
					_content = (RectTransform)go.transform;
				}
				return _content;
			}
			set { _content = value; }
		}
	}
}
