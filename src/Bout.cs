/*
 * Base timed bout: dt is its active window in EnemyGenManager time, and every hook does nothing
 * beyond marking init.
 */
using UnityEngine;

public class Bout : MonoBehaviour {
	
	public Range dt = new Range(0,0);
	[HideInInspector]
	public bool init = false;

	public virtual void Init (float t, EnemyGen gen) {
		init = true;
	}

	public virtual void UpdateBout (float t, EnemyGen gen) {

	}

	public virtual void RandomSettings () {

	}

	/// <summary>
	/// By default the enemy's difficulty is counted once.
	/// </summary>
	public virtual float GetDiff (float t, EnemyAbs e) {
		return e.GetDiff();
	}
}
