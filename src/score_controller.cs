using UnityEngine;

/// <summary>
/// Holds inspector-assigned labels and counters; neither callback does anything here.
/// </summary>
public class score_controller : MonoBehaviour {

	public UILabel coins;
	public UILabel lives;
	public UILabel score;

	public int current_coins;
	public int current_score;

	public int current_Lives;

	public int high_coins;
	public int high_score;

	public BackBone backbone_script;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
