/*
 * Runs a pooled plane in two phases. First it slides in from the left edge, slowing along an ease
 * curve, until its front reaches 95% of the play width. Then it tilts and accelerates back
 * leftward, turning its two bomb pods toward the player ship and firing bombs from their tips
 * until it passes the left edge and returns to DepthSpawner. Start sets up the speed curves and
 * pod tips.
 */
using UnityEngine;
using System.Collections;

public class FlipPlane : EnemyAbs {

	public float y;
	public float stayDt = 10;

	/// <summary>
	/// Play width crossed in stayDt: a width of 20 and stayDt 10 give 2 units per second, which
	/// also sets the bomb speed.
	/// </summary>
	private float maxStaySpeed { get { return PlayArea.instance.size.x / stayDt; }}

	public Transform[] bombPods;

	public AudioSource audioSource;
	public AudioClip fireSound;

	public float fireRate = 0.5f;
	public float bombSpeedFactor = 0.04f;
	public float fireVolume = 0.5f;

	AnimationCurve approachSpeed, staySpeed;

	public override void Start () {
		base.Start ();
		podTips = new Transform[2];
		podTips[0] = bombPods[0].FindChild("Tip");
		podTips[1] = bombPods[1].FindChild("Tip");
		// The approach starts at width/1.5 per second and eases to 0 over 3 s; the retreat eases
		// from 0 up to maxStaySpeed over stayDt/2.
		approachSpeed = AnimationCurve.EaseInOut(0, PlayArea.instance.size.x/1.5f, 3, 0);
		staySpeed = AnimationCurve.EaseInOut(0, 0, stayDt / 2, maxStaySpeed);
	}
	float t0;
	Transform[] podTips;
	public override void OnEnable () {
		base.OnEnable ();
		transform.rotation = Quaternion.LookRotation(Vector3.right, -Vector3.forward);
		// Size is measured again on every enable, after the first rotation, rather than once as in
		// the base class.
		size = Util.getWorldBounds(gameObject, false).size;
		float dy = size.y / 2 / PlayArea.instance.size.y;
		y = Mathf.Clamp(y, dy, 1 - dy);
		transform.position = PlayArea.instance.getPointOnEdge(PlayArea.EdgeDir.Left, 1 - y * 2, size.x / 2).SetZ(transform.position.z);

		transform.rotation = Quaternion.LookRotation(Vector3.right, Vector3.up);
		t0 = Time.time;
		approach = true;
	}
	bool approach = true;
	public override void Update () {
		base.Update ();
		float dt = Time.time - t0;
		if (approach) {
			transform.position += approachSpeed.Evaluate(dt) * Time.deltaTime * Vector3.right;
			if (transform.position.x + size.x/2 > PlayArea.instance.min.x + 0.95f * PlayArea.instance.size.x) {
				//go away
				approach = false;
				StartCoroutine(Fire(bombPods[0], podTips[0], 1f));
				StartCoroutine(Fire(bombPods[1], podTips[1], 1.1f));
				// Restarting the clock makes the retreat curve start from zero speed.
				t0 = Time.time;
			}
		} else {
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(Vector3.right, -Vector3.forward), Time.deltaTime * 3);
			transform.position -= staySpeed.Evaluate(dt) * Time.deltaTime * Vector3.right;

			for (int i=0; i<2; i++) {
				Quaternion q = Quaternion.LookRotation((PlayerShip.instance.transform.position - bombPods[i].position).SetZ(0), Vector3.up);
				bombPods[i].rotation = Quaternion.Lerp(bombPods[i].rotation, q, Time.deltaTime * 10);
			}
			if (transform.position.x + size.x < PlayArea.instance.min.x) {
				DepthSpawner.instance.Disable(this.gameObject);
			}
		}
	}

	IEnumerator Fire (Transform pod, Transform tip, float delay) {
		yield return new WaitForSeconds(delay);
		while (pod) {
			GameObject bomb = DepthSpawner.instance.Instantiate(Manager.instance.getProjPref(Manager.ProjectileType.Bomb, 0), tip.position, Quaternion.LookRotation((PlayerShip.instance.transform.position-tip.position).SetZ(0)));
			// With the default factor of 0.04, a maxStaySpeed of 2 gives bombs a speed of 0.08.
			bomb.GetComponent<Bomb>().speed = this.maxStaySpeed * bombSpeedFactor;
			if (audioSource != null)
				if (fireSound != null)
					audioSource.PlayOneShot(fireSound, fireVolume);
			yield return new WaitForSeconds(1 / fireRate);
		}
	}
}
