/*
 * Fits this camera's viewport to the screen box that the source camera sees between two world
 * markers, after movement each frame. Start falls back to the main camera. LateUpdate projects
 * both corners, turns them into a normalized rect and scales the orthographic size to match.
 */
using UnityEngine;

/// <summary>
/// Viewport camera calculates appropriate deltas between the source camera's location and target position,
/// resulting in the specified target being in the correct spot on the screen when the source camera renders it.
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
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// The rect's origin is bottom-left, so x comes from the top-left marker and y from the
			// bottom-right one; e.g. tl (100,500) and br (300,200) on a 1000x1000 screen give
			// (0.1, 0.2, 0.2, 0.3).
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			float size = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
