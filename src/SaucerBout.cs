using UnityEngine;

/// <summary>
/// Rate-spawned saucer bout; every spawn gets the motion, bomb speed and bomb count settings copied
/// onto its Saucer.
/// </summary>
public class SaucerBout : RateBout {
	
	public float speed = 0.3f;
	public float amp = 0.2f;
	public float freq = 0.8f;
	public float bombSpeedFactor = 0.5f;
	public Range nob;

	public override void SetSettings (GameObject g) {
		Saucer f = g.GetComponent<Saucer>();
		f.speed = speed;
		f.amp = amp;
		f.freq = freq;
		f.bombSpeedFactor = bombSpeedFactor;
		f.nob = nob;
	}
}
