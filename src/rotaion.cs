using UnityEngine;

/// <summary>
/// Adds no behaviour: Start and Update are empty.
/// </summary>
public class rotaion : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
