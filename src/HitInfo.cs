/*
 * Describes one hit: damage, an optional world point and normal, and whether particles should
 * spawn if the hit kills.
 */
using UnityEngine;

public class HitInfo {
	public Vector3	p;
	public	Vector3	nor;
	public	float	damage;
	public	bool	contact		= true;		// a hit-point is given
	public bool		genParticles= true;		// spawn particles if dying
	/// <summary>
	/// Damage only: contact is cleared, and p and nor stay zero vectors.
	/// </summary>
	public HitInfo(float dam) { damage = dam; contact = false; }
	public HitInfo(float dam, Vector3 p, Vector3 nor) { damage = dam; this.p = p; this.nor = nor; }
	public HitInfo(float dam, Vector3 p, Vector3 nor, bool genParticles) : this(dam, p, nor) { this.genParticles = genParticles; }
}
