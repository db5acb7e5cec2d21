using UnityEngine;

/// <summary>
/// Saucer that enters from the right edge on a sine path and drops a random number of bombs aimed
/// at the player.
/// </summary>
public class Saucer : EnemyAbs {
	
	public float speed = 0.5f;
	public float amp = 0.2f;
	public float freq = 1f;
	public float rollFactor = 1.0f;
	public BombWP pod;
	public float bombSpeedFactor = 0.5f;
	public Range nob;

	public float omega { get { return freq * 2 * Mathf.PI; } }

	private Vector3 dir;
	private Vector3 nor;
	private float t0; // starting time
	private float bombX; // part of the path (0 at the right edge, 1 at the left) where the next bomb is shot
	private Vector3 p0; // starting pos
	private int inob; // initial number of bombs



	override public void Start () {
		base.Start();
	}

	/// <summary>
	/// The start y is drawn from [-1+amp, 1-amp], so the sine swing of ±amp stays within the edge
	/// range.
	/// </summary>
	override public void OnEnable () {
		base.OnEnable();

		// Set starting position
		transform.position = UtilMath.SetZ
		(
			PlayArea.instance.getPointOnEdge(PlayArea.EdgeDir.Right, Random.Range(-1 + amp, 1 - amp), Mathf.Max(size.x, size.y)), 
			transform.position.z
		);

		
		dir = -Vector3.right;
		nor = Vector3.Cross(dir, Vector3.forward);
		p0 = PlayArea.instance.WorldToPlayArea(transform.position);
		t0 = Time.time;
		pod.speed = speed * bombSpeedFactor;

		// The bomb count is a rounded random value from nob. A count of 0 means no bombs are
		// dropped.
		inob = Mathf.RoundToInt(Random.Range(nob.v0, nob.v1));
		NextBomb(0);
	}

	// x is the start of interval
	private void NextBomb (float x)
	{
		// Picks the next bomb x in [x, x+(1-x)/inob]. For example, x=0 with inob=4 gives a value
		// in [0, 0.25].
		if (inob > 0)
			bombX = Random.Range(x, x + (1f - x) / inob);
		else
			bombX = 1000; // put the next bomb outside the screen

		inob--;
	}
	
	override public void Update () {
		// Skipping frames with zero deltaTime avoids a division by zero in the roll speed below.
		if (Time.deltaTime == 0) return; // skip frames without elapsed time


		base.Update();

		// update position
		Vector3 oldpos = transform.position;
		Vector3 p = PlayArea.instance.WorldToPlayArea(transform.position);

		float v = Vector3.Dot(p - p0, dir);
		float xT = Mathf.Cos(v * omega);

		// The forward part shrinks where the sine slope (amp*omega*xT) is steep, so the total
		// speed stays equal to speed. With amp=0.2, freq=1 and xT=1: omega≈6.28, so
		// yFactor≈speed/1.61≈0.62*speed.
		float yFactor = Mathf.Sqrt((speed * speed) / (1 + amp * amp * omega * omega * xT * xT));
		// Sign(xT) makes the sideways part follow the direction of the slope.
		float xFactor = Mathf.Sign(xT) * Mathf.Sqrt(speed * speed - yFactor * yFactor);
		
		p += (dir * yFactor + nor * xFactor) * Time.deltaTime;

		// update bomb; the saucer flies left, so 1 - p.x is the part of the path behind it
		if (1 - p.x > bombX)
		{
			// rotate towards player
			pod.transform.rotation = Quaternion.LookRotation(UtilMath.SetZ(PlayerShip.instance.transform.position - pod.transform.position, 0));
			pod.Fire();
			NextBomb(1 - p.x);
		}

		transform.position = PlayArea.instance.PlayAreaToWorld(p);

		// apply roll effect
		float yDiff = transform.position.y - oldpos.y;
		// Vertical world speed drives the roll: the roll angle in degrees is -curSpeed*rollFactor.
		float curSpeed = yDiff / Time.deltaTime;
		
		transform.rotation = Quaternion.LookRotation(-Vector3.right, Vector3.up) *
		                     Quaternion.AngleAxis(-curSpeed * rollFactor, Vector3.forward);

		// check if has exit
		if (transform.position.x + size.x / 2 < PlayArea.instance.min.x)
			DepthSpawner.instance.Disable(gameObject);
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawLine(transform.position, transform.position + dir * 100);
	}
}
