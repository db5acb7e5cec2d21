using UnityEngine;

/// <summary>
/// Single flip-plane bout. RandomSettings picks only y, and SetSettings copies y, stay time, fire
/// rate and bomb speed factor onto the FlipPlane.
/// </summary>
public class FlipBout : PrimaryBout {
	
	public float y = 0;
	public float stayDt = 10;
	public float fireRate = 0.5f;
	public float bombSpeedFactor = 1;

	public override void RandomSettings() 
	{
		// The float overload is used, so y spans the whole range from 0 to 1.
		y = Random.Range(0, 1f);
	}

	public override void SetSettings(GameObject g) 
	{
		FlipPlane p = g.GetComponent<FlipPlane>();
		p.y = y;
		p.stayDt = stayDt;
		p.fireRate = fireRate;
		p.bombSpeedFactor = bombSpeedFactor;
	}
}
