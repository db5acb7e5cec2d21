using UnityEngine;

public class ParticleDisableAfter : MonoBehaviour {
	public float dt = 1;
	float	t0;
	ParticleEmitter[] pe;
	void Start() {
		pe = GetComponentsInChildren<ParticleEmitter>();
		t0 = Time.time;
	}
	void OnEnable() {
		// Each enable from the pool lasts dt again.
		t0 = Time.time;
		// pe is null before Start, so the very first enable emits nothing. Later enables from the
		// pool emit one particle.
		if (pe == null) return;
		foreach (ParticleEmitter e in pe) e.Emit();	// emit one on enable
	}
	void Update () {
		if (Time.time > t0+dt)
			DepthSpawner.instance.Disable(gameObject);
	}
}
