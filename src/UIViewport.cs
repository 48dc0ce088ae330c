/*
 * Keeps this camera's viewport rectangle and orthographic size matched, every late update, to the
 * screen area between two world-space markers as seen by a source camera.
 */
using UnityEngine;

/// <summary>
/// This script is responsible for maintaining proper aspect ratio for Viewport Camera.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera	sourceCamera;
	public Transform	topLeft;
	public Transform	bottomRight;
	public float	fullSize = 1.0f;

	private Camera	mCam;

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl	 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so the bottom-right marker gives the rect's y. For example,
			// tl (100,500) and br (300,200) on a 1000x1000 screen give (0.1, 0.2, 0.2, 0.3).
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			// Scales fullSize by the height fraction, so 0.3 of the screen yields 0.3.
			float viewSize = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != viewSize) mCam.orthographicSize = viewSize;
		}
	}
}
