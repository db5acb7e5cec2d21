using UnityEngine;

/// <summary>
/// Formation saucer. It follows the same sine path as Saucer but has a phase offset and no bombs,
/// and reports its death to its parent bout.
/// </summary>
public class SaucerPO : EnemyAbs {
	
	public float speed = 0.5f;
	public float amp = 0.2f;
	public float freq = 1f;
	public float phase = 0;
	public float rollFactor = 1.0f;
	
	public float omega { get { return freq * 2 * Mathf.PI; } }
	
	private Vector3 dir;
	private Vector3 nor;
	private float t0; // starting time
	private Vector3 p0; // starting pos
	
	
	
	override public void Start () {
		base.Start();
	}
	
	override public void OnEnable () {
		base.OnEnable();

		dir = -Vector3.right;
		nor = Vector3.Cross(dir, Vector3.forward);
		p0 = PlayArea.instance.WorldToPlayArea(transform.position);
		t0 = Time.time;
	}
	
	override public void Update () {
		// Skipping frames with zero deltaTime avoids a division by zero in the roll speed below.
		if (Time.deltaTime == 0) return; // skip frames without elapsed time
		
		
		base.Update();
		
		// update position
		Vector3 oldpos = transform.position;
		Vector3 p = PlayArea.instance.WorldToPlayArea(transform.position);
		
		float v = Vector3.Dot(p - p0, dir);
		// phase is added to the cosine argument, which is in radians. SaucerPOBout sets it to ±π/2
		// for its two rows.
		float xT = Mathf.Cos(v * omega + phase);
		
		// Same speed split as Saucer, so the speed along the path stays equal to speed.
		float yFactor = Mathf.Sqrt((speed * speed) / (1 + amp * amp * omega * omega * xT * xT));
		float xFactor = Mathf.Sign(xT) * Mathf.Sqrt(speed * speed - yFactor * yFactor);
		
		p += (dir * yFactor + nor * xFactor) * Time.deltaTime;
		
		transform.position = PlayArea.instance.PlayAreaToWorld(p);
		
		// apply roll effect
		float yDiff = transform.position.y - oldpos.y;
		float curSpeed = yDiff / Time.deltaTime;
		
		transform.rotation = Quaternion.LookRotation(-Vector3.right, Vector3.up) *
			Quaternion.AngleAxis(-curSpeed * rollFactor, Vector3.forward);
		
		// check if has exit
		if (transform.position.x + size.x / 2 < PlayArea.instance.min.x)
			DepthSpawner.instance.Disable(gameObject);
	}

	override public void Hit (HitInfo hi)
	{
		// The parent is captured before base.Hit runs, so Dead reaches the formation bout.
		Transform t = transform.parent;
		base.Hit(hi);
		if (health <= 0)
			t.SendMessage("Dead", gameObject);
	}
}
