/*
 * Moves a projectile along its forward axis in play-area coordinates and hands it back to
 * DepthSpawner once its collider bounds leave the play area.
 */
using UnityEngine;

public class Bullet : Projectile {
	Vector3 size;
	public float speed = 0.4f;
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
		
		if (!PlayArea.instance.Contains(transform.position, size)) {
			DepthSpawner.instance.Disable(gameObject);
		}
	}
}
