/*
 * A beam that spans the play area and damages enemies on every physics step it overlaps them.
 * OnEnable stretches the line renderer and box collider to the larger play-area side.
 * OnTriggerStay sends each overlap through the base OnTriggerEnter, which reaches HitEnemy. HitPO
 * is empty, so pickups never disable the beam.
 */
using UnityEngine;

public class Laser : Projectile
{
	LineRenderer lr;
	public float laserOffsetDt = 0.1f;
	public float hitDt = 0.3f;
	float lastOff = 0;
	float lastHit = 0;
	
	void Start()
	{
		// OnEnable may have run this already; the material is copied once.
		if (lr != null) return;
		lr = GetComponent<LineRenderer>();
		// Each laser gets its own material copy, so the texture-offset jitter in Update does not
		// change other renderers.
		lr.sharedMaterial = new Material(lr.sharedMaterial);
	}
	
	void OnEnable()
	{
		if (lr == null) { Start(); }
		lr.SetPosition(0, Vector3.zero);
		// With a 16 by 9 play area, the beam is 16 units long.
		float width = Mathf.Max(PlayArea.instance.size.x, PlayArea.instance.size.y);
		lr.SetPosition(1, Vector3.forward * width);
		BoxCollider bc = collider as BoxCollider;
		// Centring the box at width/2 makes it run from the origin to the end of the beam.
		bc.center = new Vector3(bc.center.x, bc.center.y, width/2);
		bc.size = new Vector3(bc.size.x, bc.size.y, width);
	}
	
	void Update( )
	{
		if (Time.time > lastOff + laserOffsetDt)
		{
			lr.sharedMaterial.mainTextureOffset = new Vector2(Random.value, lr.sharedMaterial.mainTextureOffset.y);
			lastOff = Time.time;
		}
	}
	void OnTriggerStay(Collider c)
	{
		OnTriggerEnter(c);
	}

	public override void HitEnemy (EnemyAbs e)
	{
		Vector3 point = e.transform.position;
		Vector3 normal = -transform.forward;
		// The ray starts at the enemy's depth, so it hits surfaces in that plane.
		Vector3 p0 = transform.position.SetZ(e.transform.position.z);
		RaycastHit hit;
		if (Physics.Raycast(p0,transform.forward,out hit))
		{
			point = hit.point;
			normal = hit.normal;	
		}
		// Damage is scaled by the frame time because this runs on every step of overlap.
		e.SendMessage("Hit", new HitInfo(damage*Time.deltaTime, point,normal, false));
		// The strike effect spawns at most once per hitDt seconds.
		if (Time.time>lastHit+hitDt)
		{
			lastHit = Time.time;
			DepthSpawner.instance.Instantiate(Manager.instance.laserStrikePref, e.transform.position, Quaternion.LookRotation(-Vector3.forward), true);	
		}
	}
	
	public override void HitPO (GameObject p)
	{
	}
}
