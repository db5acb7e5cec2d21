/*
 * Replaces the bouts of a slice of generators with randomly timed ones, at intervals taken from a
 * curve. Start clears the chosen generators' bouts and schedules the first pass. Each AddSeq picks
 * one generator at random and clones one of its bout prefabs. It starts the clone somewhere in the
 * next interval and schedules the following pass after that interval.
 */
using UnityEngine;
using System.Collections.Generic;

//generates a linear array of enemy groups
public class FreqEG : MonoBehaviour {

	public AnimationCurve dt;
	public float dtMul = 10;
	public float timeMul = 100;
	public Range genRange;

	private float next;
	private List<EnemyGen> allGen;


	void Start () {
		// genRange.v0 is the first index and genRange.d the count, e.g. 2 and 3 take generators 2,
		// 3 and 4.
		allGen = EnemyGenManager.instance.gen.GetRange((int)genRange.v0, (int)genRange.d);
		foreach (EnemyGen gen in allGen)
		{
			foreach (Bout b in gen.bout) Destroy(b.gameObject);
			gen.bout.Clear();
		}

		
		// Interval is the curve sampled at Time.time/timeMul, times dtMul; e.g. a curve value of
		// 0.5 with dtMul 10 gives 5 seconds.
		next = Time.time + dt.Evaluate(Time.time/timeMul) * dtMul;
	}

	void Update () {
		if (Time.time > next)
			AddSeq();
	}


	void AddSeq ()
	{
		float dt = this.dt.Evaluate(Time.time/timeMul) * dtMul;
		
		List<EnemyGen> allGen = new List<EnemyGen>(this.allGen);
		// Integer Random.Range excludes its upper bound, so i indexes any generator in the list.
		int i = Random.Range(0, allGen.Count);
		
		EnemyGen gen = allGen[i];
		int l = Random.Range(0, gen.boutPrefs.Count);
		
		for (int j = 0; j < gen.boutPrefs.Count; j++)
		{
			
			// The loop starts at a random prefab offset l, and the break below means only that
			// first prefab is used.
			int o = (j + l) % gen.boutPrefs.Count;
			GameObject bout = gen.boutPrefs[o];
			
			//bout range
			
			GameObject boutg = Instantiate(bout) as GameObject;
			
			Bout boutC = boutg.GetComponent<Bout>();
			
			float start = (gen.bout.Count > 0) ? gen.bout[gen.bout.Count-1].dt.v1 : Time.time;
			
			// Start falls anywhere within the next dt seconds.
			float tStart = Random.Range(Time.time, Time.time + dt);
			// Keeps the prefab's own duration and moves its window to begin at tStart.
			float tEnd = boutC.dt.d + tStart;
			
			boutC.dt = new Range(tStart, tEnd);
			boutC.RandomSettings();
			
			boutg.transform.parent = gen.transform;
			
			gen.bout.Add(boutC);       
			
			break;
		}
		
		next = Time.time + dt;  
	}
}
