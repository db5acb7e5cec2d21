// Stand-in for NGUI 2: the widgets and event parts that src/ uses. Nothing is drawn; the host
// sends the events (OnClick, OnPress, OnDrag) that NGUI's UICamera would.
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour {}

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
	}

	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static RaycastHit lastHit;
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public Color color = Color.white;
}

public class UIButton : MonoBehaviour {}

public class UISlider : MonoBehaviour
{
	[SerializeField]
	float rawValue = 1;

	public float sliderValue { get { return rawValue; } set { rawValue = Mathf.Clamp01(value); } }
}

/// <summary>
/// A click sends functionName to target.
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick ()
	{
		if (target != null && !string.IsNullOrEmpty(functionName))
			target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>
/// Play enables it; once duration seconds of real time have passed it disables itself and sends
/// callWhenFinished to eventReceiver.
/// </summary>
public class UITweener : IgnoreTimeScale
{
	public float duration = 1;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float t0;

	public void Play (bool forward)
	{
		t0 = Time.realtimeSinceStartup;
		enabled = true;
	}

	void Update ()
	{
		if (Time.realtimeSinceStartup < t0 + duration) return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}
}
