using UnityEngine;

/// <summary>
/// A bout that spawns one enemy when it starts and lets subclasses configure it through
/// SetSettings.
/// </summary>
public class PrimaryBout : Bout {

	public override void Init (float t, EnemyGen gen) {
		base.Init(t, gen);

		GameObject g = DepthSpawner.instance.Instantiate(gen.pref, false);
		g.transform.parent = transform;
		// Settings are applied while the object is still inactive, so they are in place before it
		// is enabled.
		SetSettings(g);
		g.SetActive(true);
	}

	public override void UpdateBout (float t, EnemyGen gen) {
	}

	public virtual void SetSettings (GameObject g) {

	}

	public override float GetDiff (float t, EnemyAbs e) {
		float d = e.GetDiff();
		if (!init) return d;
		// Before Init, the enemy's difficulty counts. After Init it counts only while the spawned
		// enemy is still a child, and 0 once none remains.
		if (transform.childCount > 0) return d;
		else return 0;
	}
}
