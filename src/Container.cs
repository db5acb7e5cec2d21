/*
 * Moves a pooled enemy rightward across the play area at a clamped height, taking its horizontal
 * position from the x curve over stayDt seconds. It returns to DepthSpawner once it is well past
 * the right edge.
 */
using UnityEngine;

public class Container : EnemyAbs {

	public float stayDt = 10;
	public float y;
	public AnimationCurve x;
	float t0;
	float sx;
	public override void Start () {
		base.Start ();
	}

	public override void OnEnable () {
		transform.rotation = Quaternion.LookRotation(Vector3.up, Vector3.right);
		base.OnEnable ();
		float dy = size.y / 2 / PlayArea.instance.size.y;
		// dy is half the body height as a fraction of play-area height, so the clamp keeps the
		// whole body inside vertically.
		y = Mathf.Clamp(y, dy, 1 - dy);
		transform.position = PlayArea.instance.getPointOnEdge(PlayArea.EdgeDir.Left, 1 - y * 2, size.x / 2).SetZ(transform.position.z);
		sx = size.x / PlayArea.instance.size.y;
		t0 = Time.time;
	}

	public override void Update () {
		base.Update();
		Vector3 p = PlayArea.instance.WorldToPlayArea(transform.position);
		float dt = (Time.time - t0) / stayDt;
		float ex = 1.5f;
		// With ex 1.5, a curve value of 0 places it at -0.5·sx, just off the left edge, and a
		// value of 1 places it at 1 + 1.5·sx, past the right edge.
		float currX = x.Evaluate(dt) * (1 + (0.5f+ex) * sx) - sx * 0.5f;
		p.x = currX;
		transform.position = PlayArea.instance.PlayAreaToWorld(p);

		if (transform.position.x - size.x * ex > PlayArea.instance.max.x) {
			DepthSpawner.instance.Disable(this.gameObject);
		}
	}
}
