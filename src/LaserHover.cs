/*
 * Runs a hovering enemy outside the pool and EnemyAbs: it starts at a fixed depth on a side edge
 * and orbits a point at play-area (0.8, y). Two coroutines run alongside the orbit. One turns it
 * right, shows a laser beam across the play area, then turns it back. The other cycles a shield
 * off, flickering on, then held on while shielding is true.
 */
using UnityEngine;
using System.Collections;

public class LaserHover : MonoBehaviour {

	public float depth = 40;
	public PlayArea.EdgeDir initEdge;
	public float y = 0.2f;
	public float maxSpeed = 0.4f;
	public float minSpeed = 0.1f;
	public float maxRad = 0.5f;
	public float radLerp = 1;
	public float wsp = 200;
	public float fireRate = 0.4f;
	public float laserOnDt = 2;
	public float laserOffsetDt = 0.5f;
	public float shieldOffDt = 5;
	public float shieldOnDt = 4;
	public float flickerDt = 1;
	public float flickerFreq = 10;
	public float flickerMaxAlpha = 0.5f;
	public float flickerFinalAlpha = 0.23f;
	public float flickerMinAlpha;
	public AnimationCurve radius;
	public LineRenderer pod;
	public GameObject shield;
	public MeshRenderer flickerRend;

	float t0;
	float winding;
	Vector3 size;
	Vector3 ldir;

	bool shielding;

	void Start () {
		transform.rotation = Quaternion.LookRotation(Vector3.forward, Vector3.up);
		size = collider.bounds.size;
		winding = initEdge == PlayArea.EdgeDir.Left? 1:-1;
		transform.position = PlayArea.instance.getPointOnEdge(initEdge, -winding * Random.Range(0.5f, 1), size.y / 2).SetZ(depth);
		t0 = Time.time;
		StartCoroutine(Fire(4));
		// A private material copy lets the flicker change alpha without touching other renderers
		// that share the original.
		flickerRend.sharedMaterial = new Material(flickerRend.sharedMaterial);
		StartCoroutine(Shield(2));
	}

	void Update () {
		Vector3 p = PlayArea.instance.WorldToPlayArea(transform.position);
		float lx = 0.8f;
		float currRadius = radius.Evaluate(Mathf.Repeat(Time.time - t0, radius.keys[radius.length-1].time));
		Vector3 c = new Vector3(lx, y, p.z);
		Vector3 rad = p - c;
		float prad = rad.magnitude;
		rad /= prad;
		Vector3 dir = -Vector3.Cross(rad, Vector3.forward) * winding;
		p = c + rad * (prad = Mathf.Lerp(prad, currRadius, radLerp * Time.deltaTime));
		float speed = Mathf.Lerp(maxSpeed, minSpeed, (maxRad - prad)/maxRad);
		p += dir * speed * Time.deltaTime;
		transform.position = PlayArea.instance.PlayAreaToWorld(p);
	}

	IEnumerator Fire (float delay) {
		yield return new WaitForSeconds(delay);
		while (transform)  {
			// Turn3D is polled each frame until it returns true, so the beam appears only once the
			// turn is done.
			while (!transform.Turn3D(Vector3.right, wsp, 5)) { //turn right
				yield return null;
			}
			pod.gameObject.SetActive(true);
			// This local t0 shadows the field, leaving the orbit's timing unchanged.
			float t0 = Time.time;
			float lastOff = Time.time;
			while (Time.time < t0 + laserOnDt) {
				pod.SetPosition(0, pod.transform.position);
				// The beam ends one play-area width to the left of the pod, and its texture offset
				// is shuffled every laserOffsetDt seconds.
				pod.SetPosition(1, pod.transform.position - Vector3.right * PlayArea.instance.size.x);
				if (Time.time > lastOff + laserOffsetDt) {
					pod.sharedMaterial.mainTextureOffset = new Vector2(Random.value, pod.sharedMaterial.mainTextureOffset.y);
					lastOff = Time.time;
				}
				yield return null;
			}
			pod.gameObject.SetActive(false);
			while (!transform.Turn3D(Vector3.forward, wsp, 5)) { //turn up
				yield return null;
			}
			yield return new WaitForSeconds(1 / fireRate);
		}
	}
	IEnumerator Shield (float delay) {
		shield.SetActive(false);
		yield return new WaitForSeconds(delay);
		while (transform)  {
			yield return new WaitForSeconds(shieldOffDt);
			shield.SetActive(true);
			float t0 = Time.time;
			while (Time.time < t0 + flickerDt) {
				// PingPong runs 0→1→0 every 2/flickerFreq seconds (0.2 s at 10), so alpha swings
				// between flickerMinAlpha and flickerMaxAlpha.
				flickerRend.sharedMaterial.SetColor("_TintColor", flickerRend.sharedMaterial.GetColor("_TintColor").SetAlpha(Mathf.Lerp(flickerMinAlpha, flickerMaxAlpha, Mathf.PingPong((Time.time-t0) * flickerFreq, 1))));
				yield return null;
			}
			flickerRend.sharedMaterial.SetColor("_TintColor", flickerRend.sharedMaterial.GetColor("_TintColor").SetAlpha(flickerFinalAlpha));
			shielding = true;
			yield return new WaitForSeconds(shieldOnDt);
			shielding = false;
			shield.SetActive(false);
		}
	}
}
