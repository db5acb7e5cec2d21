using UnityEngine;

/// <summary>
/// Shows one item at a time; a drag longer than minSwipe pixels sends SwipeForward to target on
/// release.
/// </summary>
public class UIButtonSwipe : MonoBehaviour {
	public GameObject	target;
	public float		minSwipe = 20;

	GameObject	item;
	Vector2		drag;

	public void NextItem(GameObject g) {
		if (item != null) item.SetActive(false);
		item = g;
		item.SetActive(true);
	}

	void OnPress(bool pressed) {
		if (pressed) drag = Vector2.zero;
		else if (drag.magnitude > minSwipe) target.SendMessage("SwipeForward");
	}

	void OnDrag(Vector2 delta) {
		drag += delta;
	}
}
