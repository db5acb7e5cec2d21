/*
 * Settings for a container enemy, copied onto its Container component when PrimaryBout.Init spawns
 * it.
 */
using UnityEngine;

public class ContainerBout : PrimaryBout {

	public float y = 0.2f; // the middle y
	public float stayDt = 15f;

	public override void RandomSettings () {
		y = Random.Range(0.2f, 0.8f);
		// Jitters stayDt by up to 20% either way, e.g. 15 becomes 12 to 18; repeated calls
		// compound.
		stayDt = Random.Range(stayDt*0.8f, stayDt*1.2f);
	}

	public override void SetSettings (GameObject g) {
		Container p = g.GetComponent<Container>();
		p.y = y;
		p.stayDt = stayDt;
	}
}
