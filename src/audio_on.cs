using UnityEngine;
using System.Collections;

public class audio_on : MonoBehaviour {

	// Use this for initialization
	void Start () {

		StartCoroutine (MyCoroutine ());
	
		
	}
	// Update is called once per frame
	void Update () 
	{
			
	}

	IEnumerator MyCoroutine()
	{
		// Yielding an int waits one frame, so the listener turns on next frame.
		yield return 2;
		transform.GetComponent<AudioListener>().enabled=true;
	}
}
