/*
 * Scales a root screen-space Canvas to screen height against a 1280-pixel reference, and each
 * frame turns a portrait or upside-down-portrait device orientation into the screen orientation.
 * OnEnable caches the Canvas and runs Handle once; Update then runs Handle every frame. The two
 * setters write to the Canvas only when the value differs from the cached previous one. OnDisable
 * puts back factor 1 and 100 pixels per unit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Canvas))]
[ExecuteInEditMode]
public class CanvasScalerAM : UIBehaviour
{
	private Canvas m_Canvas;
	/// <summary>
	/// These start at the defaults that OnDisable writes back, so a Canvas already at those values
	/// is never written to.
	/// </summary>
	private float m_PrevScaleFactor = 1;
	private float m_PrevReferencePixelsPerUnit = 100;

	protected override void OnDisable()
	{
		SetScaleFactor(1);
		SetReferencePixelsPerUnit(100);
		base.OnDisable();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		m_Canvas = GetComponent<Canvas>();
		Handle();
	}

	protected void Update()
	{	
		Handle();
		if (Input.deviceOrientation == DeviceOrientation.Portrait || Input.deviceOrientation == DeviceOrientation.PortraitUpsideDown)
		{
			if ((int)Screen.orientation != (int)Input.deviceOrientation) {

				// The cast relies on Portrait and PortraitUpsideDown having the same numeric
				// values in both Unity enums.
				Screen.orientation = (ScreenOrientation)Input.deviceOrientation;
			}

		}
	}

	protected void Handle()
	{
		if (m_Canvas == null || !m_Canvas.isRootCanvas)
			return;

		if (m_Canvas.renderMode == RenderMode.WorldSpace)
			return;
		scaleFactor = 1;

		// Example: a 1920-pixel-tall screen gives 1920 / 1280 = 1.5, and a 640-pixel one gives
		// 0.5.
		scaleFactor = Screen.height / 1280f;

		SetScaleFactor (scaleFactor);
		SetReferencePixelsPerUnit (100f);

	}

	protected void SetScaleFactor(float scaleFactor)
	{
		if (scaleFactor == m_PrevScaleFactor)
			return;

		m_Canvas.scaleFactor = scaleFactor;
		m_PrevScaleFactor = scaleFactor;
	}

	protected void SetReferencePixelsPerUnit(float referencePixelsPerUnit)
	{
		if (referencePixelsPerUnit == m_PrevReferencePixelsPerUnit)
			return;

		m_Canvas.referencePixelsPerUnit = referencePixelsPerUnit;
		m_PrevReferencePixelsPerUnit = referencePixelsPerUnit;
	}

	protected override void Awake () {
		Canvas c = GetComponent<Canvas> ();
		if (c.worldCamera == null)
			c.worldCamera = Camera.main;

		base.Awake ();
	}

	/// <summary>
	/// Static and last set by Handle; OnDisable does not reset it, so it keeps the last computed
	/// factor.
	/// </summary>
	public static float scaleFactor = 1;
}
