/*
 * Each frame takes the full screen as a pixel rect and, only when it differs from the last one
 * applied, turns it into 0–1 anchors so the panel stretches over that area.
 */
using UnityEngine;

public class SetCanvasBounds : MonoBehaviour {

	public RectTransform canvas;
	public RectTransform panel;

	/// <summary>
	/// Zero size means the first Update normally differs and applies the anchors.
	/// </summary>
	private Rect lastSafeArea = new Rect(0, 0, 0, 0);

	private Rect GetSafeArea() {
		var x = 0;
		var y = 0;
		var w = Screen.width;
		var h = Screen.height;
		return new Rect(x, y, w, h);
	}

	void Start() { 

	}

	void ApplySafeArea(Rect area) {
		Vector2 anchorMin = area.position;
		Vector2 anchorMax = area.position + area.size;

		// For a 1080x1920 screen, the rect (0,0,1080,1920) gives anchorMin (0,0) and anchorMax
		// (1,1).
		anchorMin.x /= Screen.width;
		anchorMin.y /= Screen.height;
		anchorMax.x /= Screen.width;
		anchorMax.y /= Screen.height;
		panel.anchorMin = anchorMin;
		panel.anchorMax = anchorMax;
		lastSafeArea = area;
	}

	void Update() {
		Rect area = GetSafeArea();
		if (area != lastSafeArea)
			ApplySafeArea(area);
	}
}
