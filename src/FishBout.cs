/*
 * Rate-spawned fish bout; every spawn gets speed and bulletSpeedFactor copied onto its Fish
 * component.
 */
using UnityEngine;

public class FishBout : RateBout {

	public float speed = 0.3f;
	public float bulletSpeedFactor = 2f;

	public override void SetSettings (GameObject g) {
		Fish f = g.GetComponent<Fish>();
		f.speed = speed;
		f.bulletSpeedFactor = bulletSpeedFactor;
	}
}
