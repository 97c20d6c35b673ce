// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events): the
// components keep what the scripts set (text, sprites, colours, toggles, scroll position) and
// events call their listeners; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent {
		readonly List<UnityAction> _listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => _listeners.Add(call);
		public void RemoveListener(UnityAction call) => _listeners.Remove(call);
		public void RemoveAllListeners() => _listeners.Clear();
		public void Invoke() { foreach (UnityAction a in _listeners.ToArray()) a(); }
	}
	public class UnityEvent<T0> {
		readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => _listeners.Add(call);
		public void RemoveListener(UnityAction<T0> call) => _listeners.Remove(call);
		public void RemoveAllListeners() => _listeners.Clear();
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in _listeners.ToArray()) a(arg0); }
	}
}

namespace UnityEngine.EventSystems {
	public class UIBehaviour : MonoBehaviour {
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }
		public virtual bool IsActive() => isActiveAndEnabled;
	}

	public enum PointerButton { Left = 0, Right = 1, Middle = 2 }
	public class PointerEventData {
		public InputButton button { get; set; }
		public Vector2 position { get; set; }
		public InputButton inputButton => button;
		public enum InputButton { Left = 0, Right = 1, Middle = 2 }
	}
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.UI {
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public abstract class Graphic : UIBehaviour {
		[SerializeField] internal Color m_Color = Color.white;
		[SerializeField] internal bool m_RaycastTarget = true;
		[SerializeField] internal Material m_Material;
		public virtual Color color { get => m_Color; set => m_Color = value; }
		public bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
		public virtual Material material { get => m_Material; set => m_Material = value; }
		public RectTransform rectTransform => transform as RectTransform;
		public Canvas canvas => GetComponentInParent<Canvas>();
		/// <summary>Whether a touch at the screen point stops at this graphic.</summary>
		public virtual bool Raycast(Vector2 sp, Camera eventCamera) => isActiveAndEnabled && m_RaycastTarget;
		public virtual void SetAllDirty() { }
		public virtual void SetVerticesDirty() { }
		public virtual void SetMaterialDirty() { }
	}
	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic {
		public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }
		[SerializeField] internal Sprite m_Sprite;
		[SerializeField] internal float m_FillAmount = 1f;
		public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
		/// <summary>
		/// Here this shares the sprite field, so setting it replaces sprite too. In Unity
		/// overrideSprite is kept apart and sprite stays unchanged.
		/// </summary>
		public Sprite overrideSprite { get => m_Sprite; set => m_Sprite = value; }
		public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
		public Type type { get; set; }
		public bool preserveAspect { get; set; }
		/// <summary>
		/// This leaves the size as it is, while Unity sizes the rect to the sprite's native pixel
		/// size.
		/// </summary>
		public void SetNativeSize() { }
	}

	public class RawImage : MaskableGraphic {
		[SerializeField] internal Texture m_Texture;
		[SerializeField] internal Rect m_UVRect = new Rect(0, 0, 1, 1);
		public Texture texture { get => m_Texture; set => m_Texture = value; }
		public Texture mainTexture => m_Texture;
		public Rect uvRect { get => m_UVRect; set => m_UVRect = value; }
	}

	public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }

	public class Text : MaskableGraphic {
		[SerializeField] internal string m_Text = "";
		public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
		public int fontSize { get; set; } = 14;
		public TextAnchor alignment { get; set; }
		public bool resizeTextForBestFit { get; set; }
	}

	public class Selectable : UIBehaviour {
		[SerializeField] internal bool m_Interactable = true;
		[SerializeField] internal Graphic m_TargetGraphic;
		public bool interactable { get => m_Interactable; set => m_Interactable = value; }
		public Graphic targetGraphic { get => m_TargetGraphic; set => m_TargetGraphic = value; }
		/// <summary>
		/// Only the interactable flag counts here. Unity also reports false when an enclosing
		/// CanvasGroup disallows interaction.
		/// </summary>
		public virtual bool IsInteractable() => m_Interactable;
	}

	public class Button : Selectable, IPointerClickHandler {
		public class ButtonClickedEvent : UnityEvent { }
		[SerializeField] internal ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
		/// <summary>A click on an active, interactable button calls its listeners.</summary>
		public virtual void OnPointerClick(PointerEventData eventData) {
			// The event's button is not checked, so a right or middle click also fires here,
			// unlike Unity, which reacts only to the left button.
			if (IsActive() && IsInteractable()) m_OnClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler {
		public class ToggleEvent : UnityEvent<bool> { }
		[SerializeField] internal bool m_IsOn;
		public ToggleEvent onValueChanged = new ToggleEvent();
		public bool isOn {
			get => m_IsOn;
			set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
		}
		/// <summary>
		/// As with Button, any mouse button toggles here, unlike Unity, which reacts only to the
		/// left button.
		/// </summary>
		public virtual void OnPointerClick(PointerEventData eventData) { if (IsActive() && IsInteractable()) isOn = !isOn; }
	}

	public class ScrollRect : UIBehaviour {
		public class ScrollRectEvent : UnityEvent<Vector2> { }
		[SerializeField] internal Vector2 m_NormalizedPosition;
		[SerializeField] internal RectTransform m_Content;
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();
		public RectTransform content { get => m_Content; set => m_Content = value; }
		public bool horizontal { get; set; } = true;
		public bool vertical { get; set; } = true;
		public Vector2 velocity { get; set; }
		public Vector2 normalizedPosition {
			get => m_NormalizedPosition;
			// This only stores the value and calls the listeners, while Unity also moves the
			// content to match.
			set { if (m_NormalizedPosition == value) return; m_NormalizedPosition = value; onValueChanged.Invoke(value); }
		}
		public float horizontalNormalizedPosition { get => m_NormalizedPosition.x; set => normalizedPosition = new Vector2(value, m_NormalizedPosition.y); }
		public float verticalNormalizedPosition { get => m_NormalizedPosition.y; set => normalizedPosition = new Vector2(m_NormalizedPosition.x, value); }
		public void StopMovement() => velocity = Vector2.zero;
	}
}
