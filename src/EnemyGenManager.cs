using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shared clock and generator list for the spawners, found lazily and then cached as a singleton.
/// </summary>
public class EnemyGenManager : MonoBehaviour {

	public float timeOffset; // offset of the time
	/// <summary>
	/// Game time shifted by timeOffset; EnemyGen compares bout windows against this value.
	/// </summary>
	public float time { get { return Time.time + timeOffset; } }

	public List<EnemyGen> gen = new List<EnemyGen>();
	public float maxt = 500;
	public float pixelsPerTime = 10;
	
	
	private static EnemyGenManager _instance;
	public static EnemyGenManager instance {
		get {
			if (_instance != null) 
			{
				return _instance;
			}
			else 
			{
				// Searches the scene and caches the result; a null result leads to another search
				// on the next access.
				_instance = FindObjectOfType(typeof(EnemyGenManager)) as EnemyGenManager;
				return _instance;
			}
		}
	}
}
