using UnityEngine;

/// <summary>
/// Screen-space corners, both overloads in the order bottom-left, top-left, top-right,
/// bottom-right.
/// </summary>
public static class RectHelper
{
	/// <summary>
	/// The screen rectangle around the eight projected corners of the bounds.
	/// </summary>
	public static void GetSpaceCorners (Bounds bounds, Vector3[] corners, Camera camera)
	{
		Vector3 min = bounds.min, max = bounds.max;
		float xMin = float.MaxValue, yMin = float.MaxValue, xMax = float.MinValue, yMax = float.MinValue;
		for (int i = 0; i < 8; i++) {
			Vector3 p = camera.WorldToScreenPoint (new Vector3 ((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z));
			xMin = Mathf.Min (xMin, p.x);
			yMin = Mathf.Min (yMin, p.y);
			xMax = Mathf.Max (xMax, p.x);
			yMax = Mathf.Max (yMax, p.y);
		}
		corners [0] = new Vector3 (xMin, yMin);
		corners [1] = new Vector3 (xMin, yMax);
		corners [2] = new Vector3 (xMax, yMax);
		corners [3] = new Vector3 (xMax, yMin);
	}

	public static void GetSpaceCorners (RectTransform rectTransform, Canvas canvas, Vector3[] corners)
	{
		rectTransform.GetWorldCorners (corners);
		// An overlay canvas is already in screen space.
		if (canvas.renderMode == RenderMode.ScreenSpaceOverlay) {
			return;
		}
		for (int i = 0; i < 4; i++) {
			corners [i] = canvas.worldCamera.WorldToScreenPoint (corners [i]);
		}
	}
}
