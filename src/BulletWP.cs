using UnityEngine;

/// <summary>
/// Fires Bullet prefabs at timed intervals while firing in Auto mode, or once per trigger.
/// </summary>
public class BulletWP : WeaponPod
{
	public float freq = 2.0f;
	public float speed = 0.4f;	// normalized
	public float gap;			// gap ratio
	public int bulletType;

	float next;
	GameObject pref;
	Bounds bounds;

	// Use this for initialization
	void Start ()
	{
		pref = Manager.instance.getProjPref(Manager.ProjectileType.Bullet, bulletType);

		bounds = Util.getWorldBoundsPrefab(pref);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (mode == Mode.Auto && firing) {
			FireAfterTrigger ();
		}
	}

	public override void FireAfterTrigger ()
	{
		// time gap based on the speed
		if (Time.time > next) {
			GameObject go = DepthSpawner.instance.Instantiate(pref, transform.position, Quaternion.LookRotation(transform.forward, Vector3.up));
			Bullet b = go.GetComponent<Bullet> ();
			b.speed = speed;

			FireSound ();

			// Mathf.Max makes 1 / freq the shortest interval. Example: size.z 1, gap 0.5, speed
			// 0.4, width 10 gives 0.375 s, so freq 2 sets 0.5 s.
			float delta = Mathf.Max (bounds.size.z * (1 + gap) / speed / PlayArea.instance.size.x, 1.0f / freq);
			next = Time.time + delta;
		}
	}
}
