using UnityEngine;

public class RocketWP : WeaponPod
{
	public float freq = 2.0f;
	public float speed = 0.4f;	// normalized
	public float gap;			// gap ratio
	
	float next;
	GameObject pref;
	Bounds bounds;
	
	// Use this for initialization
	void Start ()
	{
		pref = Manager.instance.getProjPref(Manager.ProjectileType.Rocket);
		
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
		base.FireAfterTrigger ();

		// time gap based on the speed
		if (Time.time > next) {
			GameObject go = DepthSpawner.instance.Instantiate(pref, transform.position, Quaternion.LookRotation(transform.forward, Vector3.up));
			Rocket r = go.GetComponent<Rocket> ();
			r.speed = speed;

			FireSound ();

			// Same rule as BulletWP: the longer of the spacing term and 1 / freq. Example: size.z
			// 2, gap 0, speed 0.4, width 10 gives 0.5 s.
			float delta = Mathf.Max (bounds.size.z * (1 + gap) / speed / PlayArea.instance.size.x, 1.0f / freq);
			next = Time.time + delta;
		}
	}
}
