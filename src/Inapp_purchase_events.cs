/*
 * Applies purchased power-ups to the player: timed invisibility and shield swap the ship's
 * material or show the shield object for about 19 seconds, a coin-driven boost raises the camera
 * speed, and one-shot flags add missiles, pulses or lives. The flag methods only set booleans;
 * Update polls them every frame and clears each one after use.
 */
using UnityEngine;

public class Inapp_purchase_events : MonoBehaviour {
	public BackBone backbone_script;
	public TilerManager Camera_speed;
	public PlayerShip powers;
	public GameObject inapp_events;
	public PlayerSecWp weaopns;
	
	public Material[] player_material;
	public GameObject player_render;
	
	public bool invisibility_on;
	public bool shield_on;
	public bool live1_purchased,live3_purchased,live5_purchased;
	public GameObject shield_renderer;
	public bool booster_on;
	
	public bool weapons_missiles,weapons_Sonic_pulse;
	public int Game_speed;
	public int Coins_count;
	public int counter;
	
	//time
	public float boost_Timer_Sec;
	public int boost_Timer_min;
	public float Timer_Sec;
	public int Timer_min;
	
	void Start () {
		// Coin threshold for the next automatic boost; raised by 20 each time a boost starts.
		counter=20;
		
		live1_purchased=false;
		live3_purchased=false;
		live5_purchased=false;
		shield_renderer.SetActive(false);
		//changeing texture
		player_render.transform.renderer.material=player_material[0];
	
	}
	void invisibility()
	{
		invisibility_on=true;
	}
	void shield()
	{
		shield_on=true;	
	}
	
	void booster()
	{
		booster_on=true;
	}
	void lives()
	{
		if(live1_purchased)
		{
			backbone_script.lives+=1;
			// Stores the new total of lives, not the number bought.
			PlayerPrefs.SetInt("purchased1",backbone_script.lives);
			live1_purchased=false;
		}
		if(live3_purchased)
		{
			backbone_script.lives+=3;
			PlayerPrefs.SetInt("purchased3",backbone_script.lives);
			live3_purchased=false;
		}
		if(live5_purchased)
		{
			backbone_script.lives+=5;
			PlayerPrefs.SetInt("purchased5",backbone_script.lives);
			live5_purchased=false;
		}
		
	}
	void weapons()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(invisibility_on)
		{
			// Invisibility and shield share Timer_Sec, so running both at once advances it twice
			// per frame.
			if(Timer_Sec<20)
   			{
				Timer_Sec+=1*Time.deltaTime;
				powers.invisible_on=true;	
		   	    player_render.transform.renderer.material=player_material[1];
   			}
			// Ends the effect on the frame the timer first lands between 19 and 20 seconds, then
			// resets it for the next use.
			if(Timer_Sec>19 && Timer_Sec<20){
		
			  	player_render.transform.renderer.material=player_material[0];
			     powers.invisible_on=false;
			     invisibility_on=false;
			     Timer_Sec=0;
			}
		}
		if(shield_on)
		{
			if(Timer_Sec<20)
   			{
				Timer_Sec+=1*Time.deltaTime;
				powers.shield_on=true;	
		   	    shield_renderer.SetActive(true);
   			}
			if(Timer_Sec>19 && Timer_Sec<20){
				powers.shield_on=false;
			     shield_on=false;
				shield_renderer.SetActive(false);
			     Timer_Sec=0;
			}
		}
		//speed on coins count
		Coins_count=Mathf.RoundToInt(backbone_script.coins);
		// Example: with counter at 20, reaching 21 rounded coins starts a boost and moves the
		// threshold to 40.
		if(Coins_count>counter && !booster_on)
		{
			booster_on=true;
			counter+=20;
		}
		
		if(booster_on)
		{
			if(boost_Timer_Sec<20)
			{
					boost_Timer_Sec+=1*Time.deltaTime;
					Camera_speed.normalSpeed=Game_speed;
		
			}
			if(boost_Timer_Sec>19 && boost_Timer_Sec<20)
			{
				
			
			     // Sets the camera speed back to 30 when the boost ends.
			     Camera_speed.normalSpeed=30;
			      boost_Timer_Sec=0;  
				 booster_on=false; 
			
			}
			
		}
		//Weapons
		if(weapons_missiles)
		{
			weaopns.nMis+=20;	
			weapons_missiles=false;
		}
		if(weapons_Sonic_pulse)
		{
			weaopns.nPulses+=5;	
			weapons_Sonic_pulse=false;
		}
		
		lives();
	}
}
