/*
 * Pools objects by prefab name and gives every pooled instance its own z slot, stacked upward from
 * the play area's depthSpawnerRangeStart. Prefabs registered in the inspector, or through AddPref
 * before Start, get their pools built in Start, ordered by depthPreference. Instantiate hands out
 * an inactive pooled copy and Disable puts one back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DepthSpawner : MonoBehaviour {

	[System.Serializable]
	public class SpPref {
		public GameObject pref;
		public int max = 20;
		[HideInInspector]
		public List<GameObject> lg = new List<GameObject>();
		public float depthPreference;
		[HideInInspector]
		public int ilg;
	}
	public List<SpPref> initPref = new List<SpPref>();
	public Dictionary<string, SpPref> dictPref = new Dictionary<string, SpPref>();

	public bool instOnError = true;

	static DepthSpawner _instance;
	public static DepthSpawner instance {
		get {
			if (_instance)
				return _instance;
			_instance = GameObject.FindObjectOfType(typeof(DepthSpawner)) as DepthSpawner;
			if (_instance)
				return _instance;
			_instance = new GameObject("DepthSpawner", typeof(DepthSpawner)).GetComponent<DepthSpawner>();
			return _instance;
		}
	}

	Range _depthRange = new Range(0, 0);
	/// <summary>
	/// Returns one shared Range that each call overwrites, spanning from the start depth to the end
	/// of the slots handed out so far.
	/// </summary>
	public Range depthRange {
		get {
			_depthRange.v0 = PlayArea.instance.depthSpawnerRangeStart;
			_depthRange.v1 = lastDepth;
			return _depthRange;
		}
	}

	float lastDepth;
	void Awake () {
		_instance = this;
		lastDepth = PlayArea.instance.depthSpawnerRangeStart;
		foreach (SpPref s in initPref) {
			dictPref.Add(s.pref.name, s);
		}
	}

	bool init;
	void Start () {
		init = true;

		List<SpPref> lsp = new List<SpPref>();
		foreach (KeyValuePair<string, SpPref> s in dictPref) {
			lsp.Add(s.Value);
		}
		// Sorting happens before any instance is created, so pools with smaller depthPreference
		// take the smaller z slots.
		lsp.Sort(delegate(SpPref s0, SpPref s1) {
			if (s0.depthPreference < s1.depthPreference)
				return -1;
			else if (s0.depthPreference > s1.depthPreference)
				return 1;
			return 0;
		}
		);

		for (int i = 0; i < lsp.Count; i++) {
			SpPref s = lsp[i];
			for (int j = 0; j < s.max; j++) {
				s.lg.Add(AddGO(s.pref));
			}
		}
	}

	GameObject AddGO (GameObject pref) {
		GameObject g = Object.Instantiate(pref) as GameObject;
		Bounds bn = Util.getWorldBounds(g, false);
		float maxSize = Mathf.Max(bn.size.x, bn.size.y, bn.size.z);
		g.name = pref.name;
		g.transform.parent = transform;
		g.SetActive(false);
		// Each instance takes a slot as deep as its largest bounds size, plus a gap of 1. With
		// lastDepth 10 and maxSize 4, it sits at z 12 and lastDepth becomes 15.
		g.transform.position = new Vector3(0, 0, lastDepth + maxSize / 2);
		lastDepth += maxSize + 1;
		return g;
	}

	public void AddPref (GameObject pref, int max, float depthPreference) {
		if (dictPref.ContainsKey(pref.name)) { Debug.LogError("Already Added To Depth Spawner:"+pref); return; }
		SpPref sp = new SpPref();
		sp.pref = pref;
		sp.max = max;
		// After Start, the pool is built at once behind all existing slots, so depthPreference is
		// only recorded as 1000.
		if (init) {
			Debug.LogError ("Init done:"+pref);
			for (int i=0; i<sp.max; i++) {
				sp.lg.Add(AddGO(sp.pref));
			}
			sp.depthPreference = 1000; //max
		} else {
			sp.depthPreference = depthPreference;
		}
		dictPref.Add(pref.name, sp);
	}

	public GameObject Instantiate (GameObject pref, bool setActive=true) {
		return Instantiate(pref, Vector3.zero, Quaternion.identity, setActive);
	}
	public GameObject Instantiate (GameObject pref, Vector3 pos, Quaternion q, bool setActive=true) {
		if (!dictPref.ContainsKey(pref.name)) {
			Debug.LogError("Cant Inst, Not Added to Depth Spawner:"+pref);
			if (instOnError) {
				// An unregistered prefab gets a fresh instance outside any pool, with its own
				// slot; here lastDepth advances by maxSize only.
				GameObject g = Object.Instantiate(pref, pos, q) as GameObject;
				g.transform.parent = transform;
				Bounds bn = Util.getWorldBounds(g, false);
				float maxSize = Mathf.Max(bn.size.x, bn.size.y, bn.size.z);
				g.transform.position = pos.SetZ(lastDepth + maxSize / 2);
				lastDepth += maxSize;
				if (!setActive)
					g.SetActive(false);
				return g;
			}
			return null;
		}
		SpPref sp = dictPref[pref.name];
		GameObject enemy = null;
		for (int i=0; i<sp.lg.Count; i++) {
			// Round-robin search from ilg: with 3 instances, ilg 2 and slot 2 active, slot 0 is
			// returned and ilg becomes 1. An empty pool returns null.
			int index = (i+sp.ilg) % sp.lg.Count;
			GameObject e = sp.lg[index];
			if (!e.activeInHierarchy) {
				sp.ilg = (index+1) % sp.lg.Count;
				enemy = e;
				break;
			}
		}

		if (!enemy) { Debug.LogError("Cant Inst, No Space In Depth Spawner:"+pref);  return null; }
		// Only x and y are taken from pos; the instance keeps its assigned depth.
		enemy.transform.position = pos.SetZ(enemy.transform.position.z);
		enemy.transform.rotation = q;

		if (setActive)
			enemy.SetActive(true);

		return enemy;
	}

	public void Disable (GameObject g) {
		Disable(g, 0f);
	}
	public void Disable (GameObject g, float dt) {
		// The coroutine runs on the spawner, and with no delay it reaches SetActive within this
		// call.
		StartCoroutine(DisableInternal(g, dt));
	}
	IEnumerator DisableInternal (GameObject g, float dt) {
		if (dt > 0)
			yield return new WaitForSeconds(dt);
		g.SetActive(false);
		// Reparenting brings the object back under the spawner if something else adopted it
		// meanwhile.
		g.transform.parent = transform;
	}
}
