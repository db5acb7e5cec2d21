/*
 * Drops a pickup under gravity from a velocity set by its spawner. Collect adds its value to the
 * coin total, spawns a sparkle and disables it.
 */
using UnityEngine;

public class Collectable : MonoBehaviour {
	public float coins;
	public int sparkleType;
	Vector3 size;
	[HideInInspector]
	public Vector3 vel;
	public float gravity = 0.2f;

	// Use this for initialization
	void Start () {
		size = Util.getWorldBounds(gameObject, false).size;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 p = PlayArea.instance.WorldToPlayArea(transform.position);

		vel -= gravity * Time.deltaTime * Vector3.up;
		p += vel * Time.deltaTime;

		transform.position = PlayArea.instance.PlayAreaToWorld(p);

		// Disabled only once its top edge falls below the bottom of the play area.
		if (transform.position.y + size.y/2 < PlayArea.instance.min.y) {
			DepthSpawner.instance.Disable(gameObject);
		}
	}

	void Collect() {
		BackBone.instance.coins += coins;

		// add some sparkle
		DepthSpawner.instance.Instantiate(CollectableManager.instance.sparklePref[sparkleType],
		                                  transform.position, transform.rotation,
		                                  true);

		DepthSpawner.instance.Disable(gameObject);
	}
}
