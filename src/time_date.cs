using UnityEngine;
using System;

public class time_date : MonoBehaviour {


public string thedate;
	// Use this for initialization
	void Start ()
	{

		// Local time, captured once; "/" becomes the current culture's date separator.
		thedate=DateTime.Now.ToString("MM/dd/yyyy");


	}
	
	// Update is called once per frame
	void Update ()
	{
		Debug.Log ("date" + thedate);
	


	}
}
