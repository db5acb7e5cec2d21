/*
 * Moves one fish of a formation left in play-area coordinates, then turns it toward mdir once it
 * passes meanderX. Position is integrated each frame in play-area space and converted back to
 * world space. The fish faces its heading, and DepthSpawner disables it once it leaves the play
 * area by more than twice its size. When a hit brings its health to zero, it sends Dead to its
 * parent bout.
 */
using UnityEngine;

public class FishPO : EnemyAbs {

	public float meanderX; // when fish should start to change direction
	public Vector3 mdir;   // meander direction

	public float speed = 0.5f;
	public float rollFactor = 1.0f;

	private float t0; // starting time
	private Vector3 dir;


	override public void Start () {
		base.Start();
	}

	override public void OnEnable () {
		base.OnEnable();

		// Each activation resets the heading to straight left, because pooled objects are
		// re-enabled.
		dir = -Vector3.right;
		t0 = Time.time;
	}
	
	override public void Update () {
		base.Update();

		// update position
		Vector3 p = PlayArea.instance.WorldToPlayArea(transform.position);
		p += dir * speed * Time.deltaTime;

		// update dir
		if (p.x < meanderX) {
			// A frame-scaled Slerp eases dir toward mdir over several frames rather than snapping
			// to it.
			dir = Vector3.Slerp(dir, mdir, rollFactor * Time.deltaTime);
		}
		
		transform.position = PlayArea.instance.PlayAreaToWorld(p);

		// update rotation
		transform.rotation = Quaternion.LookRotation(dir, -Vector3.forward);
		
		// check if has exit
		if (!PlayArea.instance.Contains(transform.position, 2 * size))
			DepthSpawner.instance.Disable(gameObject);
	}

	override public void Hit (HitInfo hi)
	{
		// The parent is the bout that spawned this fish; its Dead handler counts the kills.
		Transform t = transform.parent;
		base.Hit(hi);
		if (health <= 0)
			t.SendMessage("Dead", gameObject);
	}
}
