using UnityEngine;

/// <summary>
/// Spawns two rows of n saucers at the right edge, one amp below y and one amp above, and awards a
/// star once all 2n have died. The rows get opposite phases so that their waves mirror each other.
/// Saucers within a row are staggered by multiples of their depth size plus gap.
/// </summary>
public class SaucerPOBout : Bout {
	
	public int n = 4; // number of saucers per row
	
	public float speed = 0.5f;
	public float amp = 0.2f;
	public float freq = 0.8f;
	public float y = 0.5f;
	public float gap = 0.5f;
	
	private int dead; // number of saucers dead
	
	public override void Init (float t, EnemyGen gen) {
		base.Init(t, gen);
		
		Bounds b = Util.getWorldBoundsPrefab(gen.pref, false, false);
		
		for (int j = 0; j < 2; j++)
		{
			for (int i = 0; i < n; i++)
			{
				// j 0 gives the row at y - amp, and j 1 the row at y + amp.
				float ny = this.y + amp * (j * 2 - 1);
				
				// ny*2-1 maps 0..1 onto -1..1 along the edge. The last argument staggers the
				// saucers, e.g. gap 0.5 gives 0.5, 2 and 3.5 sizes.
				GameObject g = DepthSpawner.instance.Instantiate(gen.pref, PlayArea.instance.getPointOnEdge(PlayArea.EdgeDir.Right, ny * 2 - 1, b.size.z * (0.5f + i + gap * i)), Quaternion.identity, false);
				g.transform.parent = transform;
				
				SaucerPO saucer = g.GetComponent<SaucerPO>();
				saucer.speed = speed;
				saucer.amp = amp;
				saucer.freq = freq;
				// -π/2 for the lower row and +π/2 for the upper.
				saucer.phase = Mathf.PI / 2 * (j*2-1);
				
				g.SetActive(true);
			}
		}
	}

	void Dead (GameObject g)
	{
		dead++;
		// SaucerPO sends Dead when it dies, and the star appears at the position of the last one
		// to die.
		if (dead >= 2 * n)
		{
			CollectableManager.instance.AddStar(g.transform.position);
		}
	}
	
	public override void UpdateBout (float t, EnemyGen gen)
	{
		base.UpdateBout(t, gen);
		
	}

	public override void RandomSettings ()
	{
		// Keeps both rows within 0 to 1.
		y = Random.Range(amp, 1 - amp);
	}
}
