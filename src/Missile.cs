/*
 * A homing projectile that stays idle until Begin gives it a target. OnEnable clears started, so a
 * reused instance waits for a new Begin. Update moves it in play-area coordinates and turns it
 * toward the target while the target is active. Once the target is inactive and the missile has
 * left the play area, it sends HitFailed to hitCallBack and disables itself.
 */
using UnityEngine;

public class Missile : Projectile
{
	public Transform target;
	public float speed = 0.4f;
	public float rotLerp = 1;
	public bool compensateTimeScale = true;
	public GameObject hitCallBack;
	bool started = false;
	float wsp = 0;
	
	void Start()
	{}
	
	void OnEnable()
	{
		started = false;
	}
	
	public void Begin(Transform target)
	{
		started = true;
		this.target = target;
		wsp = 0;
	}
	
	void Update()
	{
		float dt = Time.deltaTime;
		// Dividing by timeScale keeps movement in real time: at timeScale 0.5, dt doubles.
		if (compensateTimeScale && Time.timeScale != 0) { dt = dt / Time.timeScale; }
		if (started)
		{
			Vector3 p = PlayArea.instance.WorldToPlayArea(transform.position);
			Vector3 fw;
			if (target.gameObject.activeInHierarchy)
			{
				fw = (target.position - transform.position).SetZ(0).normalized;
				fw = Vector3.Lerp(transform.forward, fw, rotLerp*Time.deltaTime);
				transform.rotation = Quaternion.LookRotation(fw);
		
			} else
			{
				fw = transform.forward;
			}
			p += fw * speed * dt;
			transform.position = PlayArea.instance.PlayAreaToWorld(p);
			
			// A missile whose target is gone keeps flying straight until it leaves the play area.
			if (!target.gameObject.activeInHierarchy && 
				!PlayArea.instance.Contains(transform.position,collider.bounds.size)
				)
			{
				if (hitCallBack != null) { hitCallBack.SendMessage("HitFailed");}
				DepthSpawner.instance.Disable(gameObject );
			}
		}
	}
	
	public override void HitEnemy (EnemyAbs e)
	{
		// Enemies other than the target are ignored.
		if (e.transform!=target) { return; }
		if (hitCallBack != null) { hitCallBack.SendMessage("HitEnemy", e);}
		base.HitEnemy (e);
	}
}
