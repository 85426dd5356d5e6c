using UnityEngine;

/// <summary>
/// This script makes it possible to display 3D objects inside of UI elements of the same layer, such as Texture, Label, Sprite, etc.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
	Camera mCam;

	void Start ()
	{
		mCam = camera;

		if (sourceCamera == null)
		{
			sourceCamera = Camera.main;
		}
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 scr0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 scr1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so the bottom-right point gives the rect's bottom edge. For
			// example, on an 800x600 screen with corners at (100,500) and (300,200), the rect is
			// (0.125, 0.333, 0.25, 0.5).
			Rect rect = new Rect(
                scr0.x / Screen.width,
                scr1.y / Screen.height,
                (scr1.x - scr0.x) / Screen.width,
                (scr0.y - scr1.y) / Screen.height);

			// Scales with the viewport height so objects keep their on-screen size. With fullSize
			// 1 and height 0.5, the size is 0.5.
			float size = fullSize * rect.height;

			if (rect != mCam.rect)
			{
				mCam.rect = rect;
			}

			if (mCam.orthographicSize != size)
			{
				mCam.orthographicSize = size;
			}
		}
	}
}
