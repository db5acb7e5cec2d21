using UnityEngine;

/// <summary>
/// Spawns a column of 2n+1 fish at once. A star is awarded when all of them die.
/// </summary>
public class FishPOBout : Bout {

	public int n = 2; // number of fish

	public float speed = 0.5f;
	public float speedFallOff = 0.1f;
	public float meanderX = 0.7f;
	public float gap = 0.5f;

	public float sideAngle = 135;

	private int dead; // number of fish dead

	public override void Init (float t, EnemyGen gen) {
		base.Init(t, gen);

		Bounds b = Util.getWorldBoundsPrefab(gen.pref, true, false);
		float dx = b.size.x / PlayArea.instance.size.y; // y instead of x because the collision box is tilted

		// first fish position
		float y0 = 0.5f - dx * (0.5f + n + gap * n);
		
		for (int i = 0; i < 2 * n + 1; i++)
		{
			float y = y0 + dx * (0.5f + i + gap * i);
			
			GameObject g = DepthSpawner.instance.Instantiate(gen.pref, PlayArea.instance.getPointOnEdge(PlayArea.EdgeDir.Right, y * 2 - 1, b.size.z/2), Quaternion.identity, false);
			g.transform.parent = transform;
			
			FishPO fish = g.GetComponent<FishPO>();
			
			// calculate fish speed
			fish.speed = speed - speedFallOff * Mathf.Abs(i - n);

			// calculate fish meander-x
			float deltat = (1 - meanderX) / speed;
			// All fish turn at the same moment. With speed 0.5 and meanderX 0.7, deltat is 0.6, so
			// a fish at speed 0.4 turns at x=0.76.
			fish.meanderX = 1 - fish.speed * deltat;

			// calculate fish meander-angle
			float ero = i == n ? 180 : Mathf.Sign(n - i) * (sideAngle);
			fish.mdir = Quaternion.AngleAxis(ero, -Vector3.forward) * -Vector3.right;  
			
			g.SetActive(true);
		}
	}

	void Dead (GameObject g)
	{
		dead++;
		// The star is awarded when the dead count reaches the column size.
		if (dead >= 2 * n + 1)
		{
			CollectableManager.instance.AddStar(g.transform.position);
		}
	}

	public override void UpdateBout (float t, EnemyGen gen)
	{
		base.UpdateBout(t, gen);

	}
}
