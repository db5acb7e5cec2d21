/*
 * Acts as a virtual joystick. Pressing or dragging moves the thumb toward the hit point, clamped
 * to radius around the pad, and release returns it to the centre. Update turns the thumb offset
 * into three outputs, each clamped to length one: a smoothed touchDir, a per-frame drag delta, and
 * a dragDir scaled by half the collider size. It eases these back to zero after release.
 */
using UnityEngine;


[ExecuteInEditMode]
[AddComponentMenu("NGUI/Interaction/Slider")]
public class UITouchPad : IgnoreTimeScale
{
	public Transform thumb;

	bool mPressed = false;

	public float radius = 1f;
	Vector3 size;
	Vector2 ddp;
	
	public float tdLerp = 10f;
	public Vector2 touchDir;

	Vector3 lastPos;
	Vector3 startPos;

	public Vector2 dragDp;
	public Vector2 dragDir;

	public Vector2 curPos;

	void Start()
	{
		thumb.transform.position = transform.position;
	}

	void OnPress (bool pressed)
	{
		mPressed = pressed;
		if (!pressed)
		{
			thumb.transform.position = transform.position;
		} 
		else 
		{
			// Update divides by half of this size to scale dragDir, and it only does so while
			// pressed, after this has been set.
			size = collider.bounds.size;
			size.Scale(transform.localScale);

			Vector3 t = UtilMath.SetZ(UICamera.lastHit.point - transform.position, 0);

			thumb.transform.position = UtilMath.SetZ( transform.position + t.normalized * Mathf.Min(t.magnitude, radius), thumb.transform.position.z);
			lastPos = thumb.transform.position;

			startPos = thumb.transform.localPosition;
		}
	}

	void StopDrag()
	{
		OnPress(false);
	}
	void OnDrag (Vector2 dp)
	{
		ddp = dp;

		Vector3 t = UtilMath.SetZ(UICamera.lastHit.point - transform.position, 0);
		thumb.transform.position = UtilMath.SetZ( transform.position + t.normalized * Mathf.Min(t.magnitude, radius), thumb.transform.position.z);

	}


	void Update()
	{
		if (mPressed)
		{
			Vector3 dt = (thumb.transform.position - transform.position)/radius;
			dt = Vector3.ClampMagnitude(dt, 1);

			touchDir = Vector2.Lerp(touchDir, dt, Time.deltaTime * tdLerp);

			dragDp = ddp;
			// Clearing this after copying means dragDp holds only drag input received since the
			// previous frame.
			ddp = Vector2.zero;

			dt = thumb.transform.localPosition - startPos;
			
			dt.x /= size.x/2;
			dt.y /= size.y/2;

			dt  = Vector3.ClampMagnitude(dt, 1);

			dragDir.x = dt.x;
			dragDir.y = dt.y;
			
			curPos = thumb.transform.position;
		}
		else 
		{
			touchDir = Vector2.Lerp(touchDir, Vector2.zero, Time.deltaTime * tdLerp);
			
			dragDp.x = dragDp.y = 0;

			dragDir = Vector2.zero;
		}
	}
}
