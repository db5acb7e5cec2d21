/*
 * Starts loading the "Game_screen" scene asynchronously. It swaps the start button and tab for a
 * progress slider and updates the slider until loading finishes.
 */
using UnityEngine;
using System.Collections;

public class start_gameeee : MonoBehaviour {

	public GameObject menu;
	public GameObject tab;
	public GameObject startButton;
	public UISlider startProgress;


	float t0;
	
	// Use this for initialization
	void Awake () {

	}
	
	void Start(){

				// The progress slider stays hidden until loading begins.
				startProgress.gameObject.SetActive (false);

		}
	
	/// <summary>
	/// Private and called by no code shown, so it runs only when invoked by name.
	/// </summary>
	void StartGame ()
	{

				Debug.Log ("in startgame");
				StartCoroutine (sg());
		}

	IEnumerator sg()
	{
		AsyncOperation op = Application.LoadLevelAsync ("Game_screen");
		startButton.gameObject.SetActive(false);
		tab.gameObject.SetActive (false);
		startProgress.gameObject.SetActive (true);
		
		while (op.isDone != true) {
			// op.progress runs from 0 to 1, matching the slider range.
			startProgress.sliderValue = op.progress;
			yield return null;
		}
	}

}
