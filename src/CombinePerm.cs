/*
 * Only stores data: a path, a flag, a prefab list and two counts; it has no logic.
 */
using UnityEngine;
using System.Collections.Generic;
public class CombinePerm : MonoBehaviour {	
	public string path;
	public bool recreate;
	public List<GameObject> prefs = new List<GameObject>();
	public int n = 3;
	public int max = 5;

}
