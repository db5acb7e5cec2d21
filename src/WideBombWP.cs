/*
 * Fires a fan of n bombs from the pod at the same moment, spread evenly across angle degrees
 * around the pod's forward direction.
 */
using UnityEngine;

public class WideBombWP : WeaponPod
{
	public float speed = 0.4f;
	public float angle = 60.0f;
	public int n = 5;

	GameObject pref;

	// Use this for initialization
	void Start () {
		pref = Manager.instance.getProjPref(Manager.ProjectileType.Bomb);
	}
	
	public override void FireAfterTrigger ()
	{
		for (int i = 0; i < n; i++) {
			// With angle 60 and n 5, the bombs are turned by -30, -15, 0, 15 and 30 degrees about
			// the -z axis.
			Vector3 dir = Quaternion.AngleAxis (- angle / 2 + i * angle / (n-1), -Vector3.forward) * transform.forward;
			GameObject go = DepthSpawner.instance.Instantiate(pref, transform.position, Quaternion.LookRotation(dir, Vector3.up));
			Bomb b = go.GetComponent<Bomb>();
			b.speed = speed;
		}

		FireSound ();
	}
}
