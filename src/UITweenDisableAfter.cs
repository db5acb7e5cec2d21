/*
 * Plays the tween after dt seconds pass since enabling or Show, and deactivates the object when it
 * finishes; Show restores the starting position and restarts the wait.
 */
using UnityEngine;

public class UITweenDisableAfter : MonoBehaviour {

	public UITweener tween;
	public float dt = 5;

	public bool forward = true;

	Vector3 p0;
	float t0;

	void Awake()
	{
		p0 = transform.localPosition; 
	}

	void OnEnable()
	{
		t0 = Time.time;
	}

	void Update()
	{
		if (Time.time > t0 + dt && !tween.enabled)
		{
			tween.Play (forward);
			tween.eventReceiver = gameObject;
			tween.callWhenFinished = "Finish";
		}
	}

	void Finish()
	{
		gameObject.SetActive(false);
	}

	void Show()
	{
		transform.localPosition = p0;

		tween.enabled = false;
		
		t0 = Time.time;
	}
}
