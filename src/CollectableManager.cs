using UnityEngine;
using System.Collections.Generic;

public class CollectableManager : MonoBehaviour {
	public float depthPreference;
	public List<Collectable> pref = new List<Collectable>();
	public GameObject[] sparklePref;
	public GameObject[] starPref;
	public GameObject[] guiStarPref;
	public float collSpeed = 0.2f;
	public float collVertAng = 60f; // degree vertical opening range
	public int maxOneType = 5; // the max coins of one type that are spat out at once.
	public int secStarStart = 1; // At what average do second star appear?
	private static CollectableManager _instance;
	// Use this for initialization
	void Start () {
		_instance = this;
		foreach (var it in pref) {
			// Pool sizes: 50 coins and sparkles per prefab, 10 per star, 1 per GUI star.
			DepthSpawner.instance.AddPref(it.gameObject, 50, depthPreference);
		}
		foreach (var it in sparklePref) {
			DepthSpawner.instance.AddPref(it, 50, depthPreference);
		}
		foreach (var it in starPref) {
			DepthSpawner.instance.AddPref(it, 10, depthPreference);
		}
		foreach (var it in guiStarPref) {
			DepthSpawner.instance.AddPref(it, 1, depthPreference);
		}
	}
	/// <summary>
	/// Falls back to a scene search if accessed before Start has run.
	/// </summary>
	public static CollectableManager instance {
		get {
			if (_instance != null) return _instance;
			return _instance = FindObjectOfType(typeof(CollectableManager)) as CollectableManager;
		}
	}
	
	public GameObject AddStar(Vector3 p) {
		GameObject pref = starPref[Random.Range(0, starPref.Length)];
		GameObject g = DepthSpawner.instance.Instantiate(pref, p, pref.transform.rotation, true);
		// A full pool gives no star.
		if (g != null)
			g.transform.parent = transform;
		
		return g;
	}
	
	// coins is the number of coins to collect.
	// pg is the game object that spits out coins.
	public void AddCollectables(float coins, GameObject pg) {
		// pick random coin guys (X) from the pref, shoot'em
		for (int i = 0; i < pref.Count && coins > 0; ++i) {
			Collectable c = pref[i];
			// Rounding can overshoot, e.g. 25 coins with value 10 gives max 3, taking coins below
			// zero and ending the loop.
			int max = Mathf.RoundToInt( coins / c.coins );
			int n = max;
			// The last type takes all it can, to spend what is left.
			if (i < pref.Count-1) // no need to shuffle the last on..
				n = Random.Range(0, max+1);
			
			coins -= n * c.coins;
			for (int j = 0; j < n; ++j) {
				
				GameObject g = DepthSpawner.instance.Instantiate(c.gameObject, true);
				// A full pool gives no more coins of this type.
				if (g == null)
					break;
				g.transform.position = pg.transform.position;
			
				// randomize vector within an angle opening
				float deg = n > 1 ? -(collVertAng/2) + (float)j/(n-1) * collVertAng : 0;
			
				Vector3 dir = Quaternion.AngleAxis(deg, -Vector3.forward) * Vector3.up;
				Collectable cg = g.GetComponent<Collectable>();
				cg.transform.parent = transform;
				cg.vel = dir * Random.Range(0, collSpeed);
			}
		}
	}
}
