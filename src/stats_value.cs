/*
 * Shows the player's stored stats. Start reads coins, score and lives from PlayerPrefs once and
 * sets the sliders. Update copies the same values into the labels on every frame.
 */
using UnityEngine;
public class stats_value : MonoBehaviour {

	public BackBone bonescript_caller;

	public UISlider coin_slider;
	public UISlider score_slider;
	public UISlider lives_slider;

	public UILabel coin_stats;
	public UILabel score_stats;
	public UILabel live_stats;

	public float value_coin;
	public float value_score;
	public int value_live;
	// Use this for initialization
	void Start ()
	{
			value_coin=PlayerPrefs.GetFloat ("Most_coins");//most  recorded coins
			// Lives are the base lives plus the three purchase counters added together.
			value_live=(PlayerPrefs.GetInt ("Lives")+
			PlayerPrefs.GetInt ("purchased1")+
			PlayerPrefs.GetInt ("purchased3")+
			PlayerPrefs.GetInt ("purchased5"));
			value_score=PlayerPrefs.GetFloat ("Highscore");//most  recorded
			// Each slider uses its own scale: 2500 coins gives 0.25, 500 points gives 0.5 and 40
			// lives gives 0.4.
			coin_slider.sliderValue=value_coin/10000;
			score_slider.sliderValue=value_score/1000;
			lives_slider.sliderValue =value_live *0.01f;
	}
	
	// Update is called once per frame
	void Update () 
	{

		// The values are read only in Start, so the labels never show changes made after that.
		coin_stats.text=value_coin.ToString();
		score_stats.text=value_score.ToString();
		live_stats.text= value_live.ToString();
					
	
	}
}
