/*
 * A pickup that drifts at normalSpeed times the play-area width per second. A projectile hit sets
 * its speed to colSpeed, which then falls back by colAcc per second. TakePO gives primary-weapon
 * time or secondary ammo, then disables it.
 */
using UnityEngine;

public class Star : MonoBehaviour
{
	public PlayerShip.WeaponType primType;
	public int secType;
	public int secN;
	public float primDt = 30;
	public bool primary = true;
	public float normalSpeed = -0.2f;
	public float colSpeed = 0.2f;
	public float colAcc = 1;
	
	float speed;
	void OnEnable()
	{
		speed = normalSpeed;
	}
	void Update()
	{
		
		speed -= Time.deltaTime*colAcc;
		// The clamp stops the decay at normalSpeed: from 0.2 with colAcc 1, it takes 0.4 s to
		// return to -0.2.
		speed = Mathf.Max(speed, normalSpeed);
		transform.position += speed*PlayArea.instance.size.x*Vector3.right*Time.deltaTime;
	}
	void TakePO()
	{
		if (primary) { PlayerShip.instance.AddPO(primType, primDt);} else
		{
			PlayerShip.instance.secWp.AddPO(secType, secN);
		}
		DepthSpawner.instance.Disable(gameObject);
	}
	
	void ProjCollide()
	{
		speed = colSpeed;
	}
}
