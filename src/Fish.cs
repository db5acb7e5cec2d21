/*
 * Moves a pooled enemy in from the right edge at a random height, heading left. Past meanderX it
 * eases toward a heading tilted up to 45 degrees, and it fires one shot at bulletX. It returns to
 * DepthSpawner once outside the play area grown by twice its size.
 */
using UnityEngine;

public class Fish : EnemyAbs {

	public float speed = 0.5f;
	public BulletWP pod;
	public float bulletSpeedFactor = 2;
	public float rollFactor = 1;
	Vector3 dir, mdir;
	float t0;
	float meanderX;
	float bulletX;

	public override void Start () {
		base.Start();
	}

	public override void OnEnable () {
		base.OnEnable();
		transform.position = PlayArea.instance.getPointOnEdge(PlayArea.EdgeDir.Right, Random.Range(-0.8f, 0.8f), size.x).SetZ(transform.position.z);
		dir = -Vector3.right;
		mdir = Quaternion.AngleAxis(Random.Range(-45, 45), -Vector3.forward) * dir;

		meanderX = Random.Range (0.4f, 0.8f);
		t0 = Time.time;
		bulletX = Random.Range(0.2f, 0.8f);
		// Bullet speed is tied to the swim speed, twice it with the defaults.
		pod.speed = speed * bulletSpeedFactor;
	}

	public override void Update () {
		base.Update();
		Vector3 p = PlayArea.instance.WorldToPlayArea(transform.position);
		p = p + dir * speed * Time.deltaTime;
		if (p.x < meanderX) {
			dir = Vector3.Lerp(dir, mdir, rollFactor * Time.deltaTime);
		}
		if (p.x < bulletX) {
			pod.Fire();
			// Moving bulletX far below any position keeps the pod to one shot per enable.
			bulletX = -1000;
		}
		transform.position = PlayArea.instance.PlayAreaToWorld(p);
		transform.rotation = Quaternion.LookRotation(dir, -Vector3.forward);

		if (!PlayArea.instance.Contains(transform.position, 2 * size)) {
			DepthSpawner.instance.Disable(this.gameObject);
		}
	}
}
