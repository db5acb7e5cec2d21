using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Owns the bouts of one enemy prefab and runs them in list order.
/// </summary>
public class EnemyGen : MonoBehaviour {
	
	public GameObject pref;
	public int max = 20;
	public float depthPreference = 50;
	public List<GameObject> boutPrefs = new List<GameObject>();
	[HideInInspector]
	public int rBout; // index of the first bout that has not finished yet

	public List<Bout> bout = new List<Bout>(); // bouts

	public virtual System.Type boutType {
		get { return typeof(Bout); }
	}

	// returns the new bout
	public Bout AddNewBout (Range dt)
	{
		GameObject g = new GameObject(boutType.Name);
		g.transform.parent = transform;
		Bout b = g.AddComponent(boutType) as Bout;
		b.dt = dt;
		bout.Add(b);
		return b;
	}

	public void RemBout (Bout b)
	{
		bout.Remove(b);
		// Immediate destroy, so the object is gone before the caller continues.
		DestroyImmediate(b.gameObject);

	}

	private Bout curBout;
	
	public virtual void Start () {
		// Registers the prefab pool with max instances before any bout spawns.
		DepthSpawner.instance.AddPref(pref, max, depthPreference);
		if (bout.Count > 0)
			curBout = bout[0];
	}
	
	public virtual void Update () {
		
		float t = EnemyGenManager.instance.time;

		// initialize bout if there is nothing initialized yet
		if (curBout == null)
		{
			if (bout.Count > 0)
				curBout = bout[0];
			else return;
		}

		// A bout is initialised on the first frame after its start, even if its end has already
		// passed.
		if (t > curBout.dt.v0) // if is right bout time
		{
			if (!curBout.init) curBout.Init(t, this);

			if (t > curBout.dt.v1) // if is out of bout time
			{
				// Once the last bout's window ends it stays current, so every later Update returns
				// here.
				int i = bout.IndexOf(curBout);
				if (bout.Count > i+1)
					curBout = bout[i+1];
				return;
			}

			curBout.UpdateBout(t, this);
		}
	}
}
