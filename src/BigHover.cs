/*
 * Moves a pooled hovering enemy that enters from a side edge and circles a point at play-area
 * (0.8, y) for stayDt seconds while its pod fires on a timer. It then drifts left with a vertical
 * bob and returns itself to DepthSpawner once past the left edge. Motion is worked out in
 * play-area coordinates each frame and converted back to world space.
 */
using UnityEngine;
using System.Collections;

public class BigHover : EnemyAbs {

	public PlayArea.EdgeDir initEdge;
	public float y = 0.2f;
	public float maxSpeed = 0.4f;
	public float minSpeed = 0.1f;
	public float maxRad = 0.5f;
	public float radLerp = 1;
	public float fireRate = 0.4f;
	public float bulletSpeed = 0.4f;
	public float stayDt = 15;
	public float escapeSpeed = 0.4f;
	public AnimationCurve radius;
	public WideBombWP pod;
	float t0;
	float winding;

	Vector3 ldir;

	public override void Start () {
		base.Start ();
	}

	public override void OnEnable () {
		transform.rotation = Quaternion.LookRotation(Vector3.forward, Vector3.up);
		base.OnEnable ();
		// winding is 1 for the left edge, else -1; it sets the orbit direction and the sign of the
		// random edge offset.
		winding = initEdge == PlayArea.EdgeDir.Left? 1:-1;
		transform.position = PlayArea.instance.getPointOnEdge(initEdge, -winding * Random.Range(0.5f, 1), size.y / 2).SetZ(transform.position.z);
		t0 = Time.time;
		StartCoroutine(Fire(2));
	}

	public override void Update () {
		base.Update();
		Vector3 p = PlayArea.instance.WorldToPlayArea(transform.position);
		if (Time.time > t0 + stayDt) {
			//go away
			float av = 0.3f * 60 * (2 * Mathf.PI / 60);
			p += -Vector3.right * escapeSpeed * Time.deltaTime + 0.15f * Vector3.up * av * Mathf.Cos(av * (Time.time - t0 - stayDt)) * Time.deltaTime;
		} else {
			float lx = 0.8f;
			float currRadius = radius.Evaluate(Mathf.Repeat(Time.time - t0, radius.keys[radius.length-1].time));
			Vector3 c = new Vector3(lx, y, p.z);
			Vector3 rad = p - c;
			float prad = rad.magnitude;
			rad /= prad;
			p = c + rad * (prad = Mathf.Lerp(prad, currRadius, radLerp * Time.deltaTime));
			Vector3 dir = -Vector3.Cross(rad, Vector3.forward) * winding;
			// Tangent speed scales with radius: with maxRad 0.5 and prad 0.25, t is 0.5 and the
			// speed is 0.25 with the defaults. A radius beyond maxRad clamps to maxSpeed.
			float speed = Mathf.Lerp(maxSpeed, minSpeed, (maxRad - prad)/maxRad);
			p += dir * speed * Time.deltaTime;
		}
		transform.position = PlayArea.instance.PlayAreaToWorld(p);

		if (transform.position.x + size.x / 2 < PlayArea.instance.min.x) {
			DepthSpawner.instance.Disable(this.gameObject);
		}
	}

	IEnumerator Fire (float delay) {
		yield return new WaitForSeconds(delay);
		while (gameObject.activeInHierarchy) {
			pod.speed = bulletSpeed;
			pod.Fire();
			yield return new WaitForSeconds(1 / fireRate);
		}
	}
}
