/*
 * A beam weapon pod that spawns a single laser object when firing starts and keeps it on the pod
 * each frame. It returns the laser to the spawner when firing ends, and plays a looped sound for
 * as long as it fires.
 */
using UnityEngine;

public class LaserWP : WeaponPod
{
	GameObject g;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The beam is not parented to the pod, so it is moved here each frame to follow it.
		if (firing) {
			g.transform.position = transform.position;
		}
	}

	public override void FireStart ()
	{
		base.FireStart ();

		// A beam is spawned only when none is held, so repeated FireStart calls share one laser.
		if (g == null) {
			GameObject pref = Manager.instance.getProjPref(Manager.ProjectileType.PlayerLaser);
			g = DepthSpawner.instance.Instantiate (pref);
			// The laser always points along world +x, whatever way the pod faces.
			g.transform.rotation = Quaternion.LookRotation(Vector3.right, Vector3.up);
			g.SetActive (true);
		}

		FireSoundOn ();
	}

	public override void FireEnd ()
	{
		base.FireEnd ();

		if (g != null) {
			DepthSpawner.instance.Disable(g);
		}
		// Clearing the reference makes the next FireStart spawn a fresh laser.
		g = null;

		FireSoundOff ();
	}
}
