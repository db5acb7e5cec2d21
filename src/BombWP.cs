using UnityEngine;

/// <summary>
/// Sends one Bomb along the pod's forward at speed.
/// </summary>
public class BombWP : WeaponPod
{
	public float speed = 0.4f;

	GameObject pref;

	// Use this for initialization
	void Start () {
		pref = Manager.instance.getProjPref(Manager.ProjectileType.Bomb);
	}
	
	public override void FireAfterTrigger ()
	{
		GameObject go = DepthSpawner.instance.Instantiate(pref, transform.position, Quaternion.LookRotation(transform.forward, Vector3.up));
		Bomb b = go.GetComponent<Bomb>();
		b.speed = speed;

		FireSound ();
	}
}
