using UnityEngine;

public class ads_load_applovin : MonoBehaviour {
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
			// Checked every frame; an interstitial is shown whenever one is preloaded.
			AppLovin.HasPreloadedInterstitial ();
			if (AppLovin.HasPreloadedInterstitial ()) {
					AppLovin.ShowInterstitial ();
			}
	}
}
