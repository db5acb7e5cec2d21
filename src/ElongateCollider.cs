/*
 * Each frame, stretches this object's BoxCollider along its local x axis so that it spans the
 * DepthSpawner depth range and is centred between the near and far depths.
 */
using UnityEngine;

public class ElongateCollider : MonoBehaviour {
	void Update () {
		float farDepth = DepthSpawner.instance.depthRange.v1;
		float closeDepth = DepthSpawner.instance.depthRange.v0;
		BoxCollider boxCollider = collider as BoxCollider;
		// move center
		Vector3 pc = boxCollider.center;
		// This is the offset from the object's z to the middle of the range, signed by how local
		// right lines up with world forward. With a range of 10 to 50 and the object at z 20, the
		// offset is 10.
		float zc = ((closeDepth+farDepth)/2 - transform.position.z)
				 * Vector3.Dot(transform.right, Vector3.forward);
		boxCollider.center = new Vector3(zc, pc.y, pc.z);
		boxCollider.size = new Vector3(farDepth-closeDepth, boxCollider.size.y, boxCollider.size.z);
	}
}
