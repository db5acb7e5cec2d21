/*
 * Base behaviour for pooled enemies. Each enable resets health and the deform mesh to their
 * first-enable values and notifies genCallBack. Hit applies damage and swaps damage meshes at
 * health thresholds. On death it adds the starting health to the score, spawns explosions through
 * DepthSpawner, sends Dead and returns the object to the pool. Subclasses call base.OnEnable and
 * base.Update from their overrides.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyAbs : MonoBehaviour {

	[System.Serializable]
	public class DeformMesh {
		public Mesh mesh;
		public float healthRatio;
	}
	public MeshFilter deformMF;

	public enum DeathExp {Small, Medium, Large, Huge}
	public DeathExp deathExp;
	public int nDeathExp = 1;
	public float dtDeathExp;
	public GameObject deathPref {
		get {
			return deathExp == DeathExp.Small? Manager.instance.expSmallPref :
			deathExp == DeathExp.Medium? Manager.instance.expMediumPref :
			deathExp == DeathExp.Large? Manager.instance.expLargePref :
			Manager.instance.expHugePref;
		}
	}

	public List<DeformMesh> deformMesh = new List<DeformMesh>();

	public float diffStd;
	public float health = 1;
	/// <summary>
	/// -1 marks that the starting health has not been captured yet; OnEnable records it once and
	/// restores it on later enables.
	/// </summary>
	private float originalHealth = -1;


	public static GameObject genCallBack = null;
	protected Vector3 size;
	Mesh originalMesh;


	public virtual void Start() {}

	public virtual void OnEnable () {
		// Measured only on the first enable, in whatever rotation the subclass set before calling
		// here.
		if (size == Vector3.zero)
			size = Util.getWorldBounds(gameObject, false).size;

		if (deformMesh.Count > 0) {
			if (!originalMesh)
				originalMesh = deformMF.sharedMesh;
			else
				deformMF.sharedMesh = originalMesh;
		}
		deformId = 0;

		if (originalHealth == -1)
			originalHealth = health;
		else
			health = originalHealth;

		if (genCallBack)
			genCallBack.SendMessage("OnEnemyEnable", this);
	}
	public virtual void OnDisable () {
		if (genCallBack)
			genCallBack.SendMessage("OnEnemyDisable", this);
	}

	public virtual void Update () {
	}

	int deformId;
	public virtual void Hit (HitInfo hi) {
		// An enemy already dying (its death explosions still running) takes no more hits.
		if (health <= 0)
			return;
		health -= hi.damage;
		// An enemy that starts with health 1 dies from any positive damage.
		if (originalHealth == 1)
			if (hi.damage > 0)
				health = 0;

		if (health <= 0) {
			BackBone.instance.points += originalHealth;
			if (nDeathExp == 1) {
				DepthSpawner.instance.Instantiate(deathPref, transform.position, Quaternion.identity);
				SendMessage("Dead", SendMessageOptions.DontRequireReceiver);

				DepthSpawner.instance.Disable(this.gameObject);
			}
			else {
				StartCoroutine(SeqDE());
			}
		} else {
			if (deformMesh.Count > 0 && deformId < deformMesh.Count)
				if (health <= deformMesh[deformId].healthRatio * originalHealth) {
					deformMF.sharedMesh = deformMesh[deformId].mesh;
					deformId++;
				}

			if (hi.contact && hi.genParticles) {
				GameObject g = Manager.instance.AddSparks(hi.p, hi.nor);
				if (g != null)
					g.transform.parent = transform;
			}
		}
	}

	IEnumerator SeqDE () {
		// Explosions are spread evenly over dtDeathExp at the first nDeathExp children of
		// DeathExpSites, so that child must exist with enough children. For example, 4 blasts over
		// 1 s fall 0.25 s apart.
		float dt = dtDeathExp / nDeathExp;
		Transform par = transform.FindChild("DeathExpSites");
		for (int i=0; i<nDeathExp; i++) {
			Transform t = par.GetChild(i);
			DepthSpawner.instance.Instantiate(deathPref, t.position, Quaternion.identity);
			if (dt > 0)
				yield return new WaitForSeconds(dt);
		}
		SendMessage("Dead", SendMessageOptions.DontRequireReceiver);
		DepthSpawner.instance.Disable(this.gameObject);
	}

	public virtual float GetDiff () {
		return diffStd;
	}
	public virtual void MagnifyDiff (float mul) {}
}
