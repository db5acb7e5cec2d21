/*
 * Moves a bomb forward in play-area space each frame, flickers its colour between red and yellow,
 * and hands it back to DepthSpawner once it leaves the play area.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {
	Vector3 size;
	public float speed = 0.4f;
	public float colorFreq = 1f;
	float t0;
	
	// Use this for initialization
	void Start () {
		size = collider.bounds.size;
		t0 = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 p = PlayArea.instance.WorldToPlayArea(transform.position);
		p += transform.forward * speed * Time.deltaTime;
		transform.position = PlayArea.instance.PlayAreaToWorld(p);

		// color flicker
		float t = Mathf.PingPong ( (Time.time - t0) * colorFreq, 1f);
		// sharedMaterial is changed, so every object using this material flickers with it.
		renderer.sharedMaterial.color = Color.Lerp(Color.red, Color.yellow, t);

		if (!PlayArea.instance.Contains(transform.position, size)) {
			DepthSpawner.instance.Disable(gameObject);
		}
	}
}
