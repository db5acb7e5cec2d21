using UnityEngine;

/// <summary>
/// Bout that spawns enemies repeatedly at a curve-driven rate over its window, and predicts its
/// remaining difficulty by replaying that schedule.
/// </summary>
public class RateBout : Bout {
	
	public AnimationCurve rate = AnimationCurve.Linear(0, 1, 1, 1);
	public float rateMul = 1;
	public float randDRate = 0.1f;
	
	private float next;
	
	public override void Init (float t, EnemyGen gen) {
		base.Init(t, gen);
		next = t;
	}
	
	public override void UpdateBout (float t, EnemyGen gen) {
		if (t > next)
		{
			// Curve x is progress through the window, from 0 at start to 1 at end. r is spawns per
			// second, so an r of 2 places the next spawn half a second later.
			float r = rate.Evaluate((t-dt.v0)/dt.d) * rateMul;
			r += Random.Range(-randDRate, randDRate) * rateMul;
			next = t + 1/r;
			
			GameObject g = DepthSpawner.instance.Instantiate(gen.pref, false);
			g.transform.parent = transform;
			SetSettings(g);
			g.SetActive(true);
			
		}
	}

	public virtual void SetSettings (GameObject g) {

	}

	public override float GetDiff (float t, EnemyAbs e) {
		float s = e.GetDiff();
		int n = 0;

		if (t <= dt.v0) t = dt.v0;
		else
		{
			t = next;
			// Once running, live children count, plus the spawns still due from next onward.
			n += transform.childCount;
		}

		while (t <= dt.v1)
		{
			n += 1;
			float r = rate.Evaluate((t-dt.v0)/dt.d) * rateMul;
			// Replays the schedule without random jitter. E.g. rate 1, rateMul 1 and window 0 to 3
			// count spawns at 0, 1, 2 and 3, giving 4 times the enemy value.
			t += 1/r;
		}
		return s*n;
	}
}
