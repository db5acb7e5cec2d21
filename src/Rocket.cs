/*
 * A rocket that drops a little after it is enabled, then steers toward a play-area point at x = 1
 * and its launch height. It is disabled once it passes the play area's max.x.
 */
using UnityEngine;

public class Rocket : Projectile
{
	Vector3 size;
	public float speed = 0.4f;
	public float rotLerp = 10;
	public float initDy = 0.05f;
	bool init = false;
	float y0 = 0;
	
	Vector3 tp;
	void Start()
	{
		size = collider.bounds.size;
	}
	
	void OnEnable()
	{
		Vector3 p = PlayArea.instance.WorldToPlayArea(transform.position);
		y0 = p.y;
		// Sets the target to x = 1 in play-area coordinates while y stays at the launch height.
		p.x = 1;
		tp = PlayArea.instance.PlayAreaToWorld(p);
		init = true;
	}
	
	void Update()
	{
		Vector3 fw,p;
		p = PlayArea.instance.WorldToPlayArea(transform.position);
		fw = (tp - transform.position).SetZ(0).normalized;
		fw = Vector3.Lerp(transform.forward, fw, rotLerp*Time.deltaTime);
		if (init)
		{
			// Falls at speed until y drops initDy below y0: with y0 0.5 and initDy 0.05, the drop
			// ends at 0.45.
			p += -speed*Time.deltaTime*Vector3.up;
			if (p.y<y0-initDy) { init = false;}
		} else
		{
			p += fw * speed * Time.deltaTime;
		}
		transform.position = PlayArea.instance.PlayAreaToWorld(p);
		transform.rotation = Quaternion.LookRotation(fw);
		// Uses half the collider's z extent, read in Start, so the rocket is fully past the edge
		// before it is disabled.
		if (transform.position.x - size.z/2 > PlayArea.instance.max.x)
		{
			DepthSpawner.instance.Disable(gameObject);
		}
	}
}
