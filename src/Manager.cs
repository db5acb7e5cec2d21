/*
 * Scene singleton that maps each projectile type to its prefab list and holds the explosion, spark
 * and laser-strike prefabs. On Start it registers every one of them with the DepthSpawner pool,
 * all with the same count and effectDepthPreference. Spark requests are throttled by distance and
 * time, and a debug label shows the frame rate.
 */
using UnityEngine;
using System.Collections.Generic;

public class Manager : MonoBehaviour {
	static Manager		_instance;
	[SerializeField]
	List<ProjPrefs>		projPrefs			= new List<ProjPrefs>();
	Dictionary<ProjectileType,List<GameObject>> _dictProj = new Dictionary<ProjectileType, List<GameObject>>();
	public float		sparksMinScreenDis	= .01f;
	public float		sparksMinDt			= 1.0f;

	public GameObject	expSmallPref;
	public GameObject	expMediumPref;
	public GameObject	expLargePref;
	public GameObject	expHugePref;
	public GameObject	sparksPref;
	public GameObject	laserStrikePref;
	public float		effectDepthPreference;
	
	public static Manager		instance {
		get {
			// Caches the first Manager found in the scene. The search runs again whenever the
			// cached reference is null or destroyed.
			return _instance ? _instance : _instance = FindObjectOfType(typeof(Manager)) as Manager;
		}
	}

	public enum ProjectileType { Bullet, Bomb, Rocket, Missile,
		PlayerMissile, PlayerLaser
		}
	[System.Serializable]
	public class ProjPrefs {
		public ProjectileType projType;
		public List<GameObject> pref = new List<GameObject>();
	}

	public bool			debug				= true;

	public Dictionary<ProjectileType,List<GameObject>>	dictProj {
		get {
			// lazy init
			if (_dictProj.Count == 0) {
				foreach (ProjPrefs pp in projPrefs) {
					_dictProj.Add(pp.projType, pp.pref);
				}
			}
			return _dictProj;
		}
	}
	/// <summary>
	/// Throws if the type has no entry or the index is past the end of that type's list.
	/// </summary>
	public GameObject getProjPref(ProjectileType type, int i) { return dictProj[type][i]; }
	public GameObject getProjPref(ProjectileType type) { return getProjPref(type, 0); }

	# region Mono
	void Start () {
		w = Screen.width; h = Screen.height;
		
		// add all projectiles to dynamic pool
		foreach (ProjPrefs pp in projPrefs) foreach (GameObject g in pp.pref)
			DepthSpawner.instance.AddPref(g, 50, effectDepthPreference);
		// Effect prefabs join the pool with the same arguments as the projectiles.
		DepthSpawner.instance.AddPref(expSmallPref, 50, effectDepthPreference);
		DepthSpawner.instance.AddPref(expMediumPref, 50, effectDepthPreference);
		DepthSpawner.instance.AddPref(expLargePref, 50, effectDepthPreference);
		DepthSpawner.instance.AddPref(expHugePref, 50, effectDepthPreference);
		DepthSpawner.instance.AddPref(sparksPref, 50, effectDepthPreference);
		DepthSpawner.instance.AddPref(laserStrikePref, 50, effectDepthPreference);
	}
	#endregion
	#region sparks
	Vector3				lastSparkPoint;
	float				lastSparkTime;
	public GameObject AddSparks(Vector3 wp, Vector3 nor) {
		Vector3 pap = PlayArea.instance.WorldToPlayArea(wp);
		// Play-area units are fractions of the screen's width and height, so with 0.01 a move from
		// 0.5 to 0.505 gives 0.000025 against 0.0001. That fails the distance test, so a spark
		// spawns only if sparksMinDt seconds have passed. Callers get null when a spark is
		// suppressed.
		if ((lastSparkPoint - pap).sqrMagnitude > sparksMinScreenDis * sparksMinScreenDis
		|| Time.time > lastSparkTime + sparksMinDt) {
			GameObject res = DepthSpawner.instance.Instantiate(sparksPref, wp, Quaternion.LookRotation(nor), true);
			lastSparkTime = Time.time;
			lastSparkPoint = pap;
			return res;
		}
		return null;
	}
	#endregion
	# region GUI
	float				w, h;
	void OnGUI() {
		if (!debug) return;
		GUI.color = Color.black;
		float y=80;
		// Frames per second from the smoothed frame time: 0.0167 s shows as 60.
		GUI.Label(new Rect(10,y,100,40), (1/Time.smoothDeltaTime).ToString("F0"));
	}
	#endregion
}
