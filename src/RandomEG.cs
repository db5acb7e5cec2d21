/*
 * Schedules bouts for a slice of generators so that pending difficulty follows a curve over time.
 * Start clears their bouts and resets the clock offset. Each AddSeq compares the target
 * difficulty, now and over the next dt seconds, with the difficulty still owed by scheduled bouts.
 * It then picks random bout prefabs that fit the gap and clones them into the chosen generators
 * with random start times. If nothing fits, it retries with a longer window until maxDt is passed.
 */
using UnityEngine;
using System.Collections.Generic;

// this generator controls difficulty
public class RandomEG : MonoBehaviour {
	
	public AnimationCurve diff;
	public float diffMul = 100;
	public float timeMul = 100;

	public float dt = 10;
	public float maxDt = 50f;
	public float resDt = 0.1f;

	public float peakFactor;

	public Range genRange;

	public bool debug = true;

	private float next;
	private List<EnemyGen> allGen;

	

	void Start () {
		allGen = EnemyGenManager.instance.gen.GetRange((int)genRange.v0, (int)genRange.d);
		// With a zero offset, EnemyGenManager.time equals Time.time, which the bout windows set
		// here use.
		EnemyGenManager.instance.timeOffset = 0;

		foreach (EnemyGen gen in allGen)
		{
			foreach (Bout b in gen.bout) Destroy(b.gameObject);
			gen.bout.Clear();
			// rBout marks the first bout still counted, so it must restart at 0 for the emptied
			// list.
			gen.rBout = 0;
		}

		AddSeq(dt);
	}

	void Update () {
		if (Time.time > next)
			AddSeq(dt);
	}


	public float diffAt (float t) {
		// The curve's x axis is time divided by timeMul and its value is scaled by diffMul; e.g. t
		// 50 with timeMul 100 samples the curve at 0.5.
		return diff.Evaluate(t/timeMul) * diffMul;
	}

	void AddSeq (float dt)
	{
		// Ends the retries. Each failed pass grows dt by the configured step, so with dt 10 and
		// maxDt 50 at most five passes run.
		if (dt > maxDt) return;
		
		// compute difficulty
		float diff = diffAt(Time.time); 
		// Rise of the target across the window; it is negative where the curve falls.
		float diffth = diffAt(Time.time + dt) - diff;

		// compute max diff in the whole time interval
		float diffs = 0;
		float time = Time.time;
		// Samples the window every resDt seconds to find its peak. Because diffs starts at 0, a
		// curve that stays negative leaves it at 0.
		while (time <= Time.time + dt)
		{
			float diffa = diffAt(time);
			if (diffa > diffs) diffs = diffa;
			time += resDt;
		}

		// How far the peak rises above the current target.
		float dstodiff = diffs - diff;

		// compute current diff
		float curDiff = 0;
		for (int i = 0; i < this.allGen.Count; i++)
		{
			EnemyGen gen = this.allGen[i];
			EnemyAbs e = gen.pref.GetComponent<EnemyAbs>();
			// Only bouts from rBout onward are summed.
			for (int j = gen.rBout; j < gen.bout.Count; j++)
			{
				Bout bout = gen.bout[j];
				float d = bout.GetDiff(Time.time, e);
				curDiff += d;
				// A zero-difficulty bout at the front is skipped on later passes by advancing
				// rBout. Only a contiguous run of such bouts at the front is passed over.
				if (d == 0 && j == gen.rBout) gen.rBout++;
			}
		}
		
		
		// diff the algorithm wants to add
		float diffToAdd = Mathf.Lerp(diffth, dstodiff, peakFactor);

		// differrence to spawned diff
		float spawndiff = diff - curDiff;
		
		// total to spawn
		float totalToSpawn = diffToAdd + spawndiff;

		// The budget blends the window rise and the peak rise by peakFactor, then adds the
		// shortfall of pending difficulty below target. E.g. diff 20, curDiff 15, diffth 4,
		// dstodiff 8 and peakFactor 0.5 give 6 + 5 = 11.
		if (Application.isEditor && debug)
			Debug.Log(totalToSpawn + ":" + dt);


		// initiate spawning random bouts
		float curAdded = 0;
		
		List<EnemyGen> allGen = new List<EnemyGen>(this.allGen);
		Dictionary<EnemyGen, GameObject> boutsToInit = new Dictionary<EnemyGen, GameObject>();
		bool full = false; // if any bout has been chosen
		// oiend stays 0, so the loop ends only once every generator has been removed from the
		// copy; each is visited once, in random order.
		int oiend = 0;
		while (oiend < allGen.Count)
		{
			int i = Random.Range(0, allGen.Count);
			EnemyGen gen = allGen[i];
			allGen.RemoveAt(i); // prevent looping forever
			
			// if this gen is busy
			float lastTime = (gen.bout.Count > 0) ? gen.bout[gen.bout.Count-1].dt.v1 : Time.time;
			// Skips a busy generator, e.g. one whose window ends at 110 while its last bout runs
			// to 120.
			if (Time.time + dt < lastTime) continue;
			
			EnemyAbs e = gen.pref.GetComponent<EnemyAbs>();
			
			int l = Random.Range(0, gen.boutPrefs.Count);
			bool mastergo = false;
			for (int j = 0; j < gen.boutPrefs.Count; j++)
			{
				
				int o = (j + l) % gen.boutPrefs.Count;
				GameObject bout = gen.boutPrefs[o];
				
				//bout range
				
				Bout boutC = bout.GetComponent<Bout>();
				// Prefab difficulty is asked at the prefab's own start time, before any Init. A
				// PrimaryBout therefore reports its enemy's value, and a RateBout counts its whole
				// spawn schedule.
				float d = boutC.GetDiff(boutC.dt.v0, e);
				// Greedy fit: the first prefab, in rotated order, that still fits the budget is
				// taken, and at most one per generator.
				if (curAdded + d <= totalToSpawn)
				{
					boutsToInit.Add(gen, bout);
					curAdded += d;
					mastergo = true;
					break;
				}
			}
			if (mastergo) full = true;
		}
		
		// When no bout fits, retry over a longer window, whose larger target rise may leave room
		// for one.
		if (!full)
		{
			AddSeq(dt + this.dt);
			return;
		} 




		// initiate bouts
		allGen = this.allGen;
		for (int i = 0; i < allGen.Count; i++) // we run the whole gen array because it's easier
		{
			EnemyGen gen = allGen[i];
			if (!boutsToInit.ContainsKey(gen)) continue;
			
			GameObject bout = boutsToInit[gen];
			
			if (bout != null)
			{
				//bout range
				
				GameObject boutg = Instantiate(bout) as GameObject;
				
				Bout boutC = boutg.GetComponent<Bout>();
				
				// The earliest start is the end of the generator's last bout, so its bouts do not
				// overlap. The busy check keeps that start at or before the window end.
				float start = (gen.bout.Count > 0) ? gen.bout[gen.bout.Count-1].dt.v1 : Time.time;
				
				float tStart = Random.Range(start, Time.time + dt);
				// Keeps the prefab's duration and moves its window to tStart.
				float tEnd = boutC.dt.d + tStart;
				
				boutC.dt = new Range(tStart, tEnd);
				// Randomizes settings on the clone, so the prefab itself is left unchanged.
				boutC.RandomSettings();

				boutg.transform.parent = gen.transform;
				
				gen.bout.Add(boutC);
			}
		}
		
		// The next pass runs after this window, which may be the enlarged one from a retry.
		next = Time.time + dt;        
	}
}
