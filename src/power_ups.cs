/*
 * Applies power-ups once when flag is set: it raises the tile speed and makes the ship
 * non-colliding with a different material, then clears the flag.
 */
using UnityEngine;

public class power_ups : MonoBehaviour {
	public TilerManager mytiles;

	public bool flag;

	public GameObject myship;
	public GameObject ship_mesh;
	public Material invisble_mat;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{

		if (flag == true) 
		{
			speed_up();
			invisible();
			// Clearing the flag keeps the power-ups from being applied again on every frame.
			flag=false;
		}
	}
	public void speed_up()
	{
		mytiles.normalSpeed = 100.0f;

	}
	public void invisible()
	{
		// Turning the collider off is what stops hits, the material only changes its look.
		myship.collider.enabled = false;

		ship_mesh.transform.renderer.material = invisble_mat;

	}
}
