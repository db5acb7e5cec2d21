/*
 * Spins the object at wsp Euler degrees per second from its orientation at enable.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {
	public bool		compensateTimeScale;
	public Vector3	wsp;

	Vector3 e0; Vector3 de;
	
	void OnEnable () {
		e0 = transform.rotation.eulerAngles;
		de = Vector3.zero;
	}
	
	void Update () {
		float dt = Time.deltaTime;
		if (compensateTimeScale && Time.timeScale != 0) {
			// Undoes the time scale: at scale 0.4, a frame of 0.016 counts as 0.04 seconds.
			dt /= Time.timeScale;
		}
		de += wsp * dt;
		Vector3 e1 = e0 + de;
		transform.rotation = Quaternion.Euler(e1);
	}
}
