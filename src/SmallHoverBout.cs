using UnityEngine;

/// <summary>
/// Holds the settings for one small-hover enemy. RandomSettings picks the starting edge and height,
/// and SetSettings copies every field onto the SmallHover that PrimaryBout.Init spawns.
/// </summary>
public class SmallHoverBout : PrimaryBout {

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
		SmallHover s = g.GetComponent<SmallHover>();
		s.initEdge = initEdge;
		s.y = y;
		s.fireRate = fireRate;
		s.bulletSpeed = bulletSpeed;
		s.stayDt = stayDt;
	}
}
