/*
 * Switches between in-app purchase panels by toggling GameObjects. Start hides the main menu; the
 * other public methods are meant to be wired to buttons.
 */
using UnityEngine;

public class inapp : MonoBehaviour {

	public GameObject power_up_panel;
	public GameObject weapons_panel;
	public GameObject In_aap_menu;
	public GameObject Main_panel;
	public GameObject Main_menu;
	public GameObject pause_menu;


	// Use this for initialization
	void Start () 
	{

				Main_menu.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	public void weapon()
	{
				Main_panel.SetActive (false);
				weapons_panel.SetActive (true);
	}

	public void power_up ()
	{
				power_up_panel.SetActive (true);
				Main_panel.SetActive (false);
				weapons_panel.SetActive (false);
	}

	
	/// <summary>
	/// Closing the in-app menu returns to the pause menu if it is open, otherwise to the main menu.
	/// </summary>
	public void ui_exit()
	{
		In_aap_menu.SetActive (false);
		// activeInHierarchy is false also when a parent is inactive, so a hidden parent leads to
		// the main menu branch.
		if (pause_menu.activeInHierarchy == false) {
						Main_menu.SetActive (true);
		} else {
			pause_menu.SetActive (true);
			Main_menu.SetActive (false);
				}
	}

	/// <summary>
	/// Both exit methods return to Main_panel and hide the sub-panel that was open.
	/// </summary>
	public void power_up_exit()
	{
				power_up_panel.SetActive (false);
				Main_panel.SetActive (true);
				weapons_panel.SetActive (false);
	}

	public void weapons_panel_exit()
	{
				weapons_panel.SetActive (false);
				Main_panel.SetActive (true);

	}
}
