/*
 * On Dead, spits out coins worth points from this object.
 */
using UnityEngine;

public class DieCollect : MonoBehaviour {
	public float points = 10;

	void Dead() {
		CollectableManager.instance.AddCollectables(points, gameObject);
	}
}
