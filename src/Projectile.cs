/*
 * The base projectile. OnTriggerEnter sends contacts with enemies to HitEnemy, and, on objects
 * tagged "Proj", contacts with "PO" objects to HitPO. The default versions send a message and
 * disable the object through DepthSpawner.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
	public Transform hitPoint;
	public float damage = 1;
	
	protected void OnTriggerEnter(Collider c)
	{
		if (!c.gameObject.activeInHierarchy) { return; }
		if (c.tag =="Enemy")
		{
			EnemyAbs e = c.GetComponentInParent<EnemyAbs>();
			// Logs and stops when the enemy collider has no EnemyAbs in its parents.
			if (e == null) { Debug.LogError("Enemy not having EnemyAbs:"+c.gameObject.name+"-"+c.transform.parent+"-"+c.transform.parent.parent); return; }
			HitEnemy(e);
		}
			
		if (CompareTag("Proj"))
		{
			if (c.gameObject.CompareTag("PO")) { HitPO(c.gameObject); }
		}
			
	}
	
	public virtual void HitEnemy(EnemyAbs e)
	{
		e.SendMessage("Hit", new HitInfo( damage, hitPoint.position, hitPoint.forward));
		DepthSpawner.instance.Disable(gameObject);
	}
	
	public virtual void HitPO(GameObject p)
	{
		// DontRequireReceiver stops Unity reporting an error when the object has no ProjCollide
		// method.
		p.SendMessage("ProjCollide", SendMessageOptions.DontRequireReceiver);
		DepthSpawner.instance.Disable(gameObject);
	}
	
}
