using UnityEngine;

public class camera_checker : MonoBehaviour {
	public GameObject[] Cam_objs;
	
	// Use this for initialization
	void Awake () {
		// Collected in Awake, before any Start runs.
		Cam_objs = GameObject.FindGameObjectsWithTag("MainCamera");
	}
	
	void Start()
	{

		// When a second MainCamera exists, the first one found is destroyed.
		if (Cam_objs.Length > 1 && Cam_objs[1] != null) {

			
			Destroy (Cam_objs [0].gameObject);
		}
	}

	// Update is called once per frame
	void Update () {

	}
}
