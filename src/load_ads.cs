/*
 * Loads an interstitial ad at start and shows it once, on the first frame where the game is over
 * and the ad has finished loading.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class load_ads : MonoBehaviour {
	
	private InterstitialAd interstitial;

	public BackBone gameover_script;

	public BannerView bannerView;

	bool one_Time;
	
	// Use this for initialization
	void Start () 
	{
		RequestInterstitial();
	
		one_Time = true;
	}

	void RequestInterstitial()
	{
		string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

		interstitial = new InterstitialAd (adUnitId);

		AdRequest request = new AdRequest.Builder ().Build ();

		interstitial.LoadAd(request);
	}
	
	// Update is called once per frame
	void Update () 
	{
				// Polled every frame; if the ad is not loaded yet at game over, it keeps checking
				// on later frames.
				if (gameover_script.gameOver == true && one_Time == true)

			{
				if (interstitial.IsLoaded())
				 {
					 interstitial.Show();
					 Debug.Log ("big banner ads");
					// Cleared only after a successful Show, so the ad is shown at most once per
					// instance.
					one_Time = false;
				}
			}

	}
}
