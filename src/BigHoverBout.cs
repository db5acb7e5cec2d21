/*
 * Holds the settings for one big-hover enemy. RandomSettings picks the starting edge and height,
 * and SetSettings copies every field onto the BigHover that PrimaryBout.Init spawns.
 */
using UnityEngine;

public class BigHoverBout : PrimaryBout {

	public PlayArea.EdgeDir initEdge = PlayArea.EdgeDir.Right;
	public float y = 0.2f;
	public float fireRate = 0.4f;
	public float bulletSpeed = 0.4f;
	public float stayDt = 15f;
	
	public override void RandomSettings () {
		// Right or Left with roughly equal odds; y always falls between 0.2 and 0.8.
		initEdge = Random.Range(0f, 1f) > 0.5f ? PlayArea.EdgeDir.Right : PlayArea.EdgeDir.Left;
		y = Random.Range(0.2f, 0.8f);
	}

	public override void SetSettings (GameObject g) {
		BigHover b = g.GetComponent<BigHover>();
		b.initEdge = initEdge;
		b.y = y;
		b.fireRate = fireRate;
		b.bulletSpeed = bulletSpeed;
		b.stayDt = stayDt;
	}
}
