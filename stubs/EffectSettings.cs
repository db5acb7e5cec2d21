// Stand-in for the effects pack's EffectSettings and CollisionInfo: a collision raises the
// CollisionEnter event and is counted; no effect is drawn.
using System;
using UnityEngine;

public class CollisionInfo : EventArgs
{
	public RaycastHit Hit;
}

public class EffectSettings : MonoBehaviour
{
	public event EventHandler<CollisionInfo> CollisionEnter;
	public int collisions;

	public void OnCollisionHandler (CollisionInfo e)
	{
		collisions++;
		if (CollisionEnter != null) CollisionEnter(this, e);
	}
}
