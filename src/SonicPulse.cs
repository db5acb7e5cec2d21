/*
 * On enable, spawns n pooled lasers spread evenly around this object, holds them on it for half a
 * second, then spins them at wsp degrees per second until dt seconds have passed, then releases
 * them and disables itself. OnDisable stops the coroutine, the looping sound and releases any
 * lasers, so a cut-short pulse leaves nothing behind.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SonicPulse : MonoBehaviour {

	public float dt=2;
	public float damage=10;
	public float wsp=200;
	public int n=10;//number of laser
	
	public AudioSource audioSource;
	public AudioClip fireSound;
	public float fireVolume=0.5f;
	
	private float t0;
	
	private List<Laser> lasers=new List<Laser>();
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable()
	{
		t0=Time.time;
		StartCoroutine(Do());
	}
	
	void OnDisable()
	{
		StopAllCoroutines();
		if (audioSource!=null)
		{
			audioSource.Stop();
		}
		for (int i=0;i<lasers.Count;i++)
		{
			DepthSpawner.instance.Disable(lasers[i].gameObject);
		}
		lasers.Clear();
	}
	
	IEnumerator Do()
	{
		yield return null;//wait for other secondary weapons to be disabled and clear lasers
		
		lasers.Clear();

		GameObject pref=Manager.instance.getProjPref(Manager.ProjectileType.PlayerLaser,0);
		//create n lasers on even radial locations
		for (int i=0;i<n;i++)
		{
			// Spawned inactive so all are placed before any turns on.
			GameObject go=DepthSpawner.instance.Instantiate(pref,false);//not active yet
			Laser l=go.GetComponent<Laser>();
			l.damage=damage;
			lasers.Add(l);
			
			// Angles step by 360/n: n of 10 puts lasers 36 degrees apart.
			Vector3 dir=Quaternion.AngleAxis(i*360f/n,Vector3.forward)*Vector3.right;
			
			go.transform.position=transform.position;
			go.transform.rotation=Quaternion.LookRotation(dir,Vector3.up);
		}
		
		for (int i=0;i<lasers.Count;i++)
		{
			lasers[i].gameObject.SetActive(true);
		}
		
		//play sound
		if (audioSource!=null&&fireSound!=null)
		{
			audioSource.clip=fireSound;
			audioSource.volume=fireVolume;
			audioSource.loop=true;
			audioSource.Play();
		}
			
			
		float t0=Time.time;
		
		while (Time.time<t0+0.5f)
		{
			for (int i=0;i<n;i++)
			{
				GameObject go=lasers[i].gameObject;
				go.transform.position=transform.position;
			}
			yield return null;
		}
		
		// Timed from the same start, so spinning lasts dt-0.5 seconds, 1.5 with dt 2.
		while (Time.time<t0+dt)
		{
			for (int i=0;i<n;i++)
			{
				GameObject go=lasers[i].gameObject;
				
				go.transform.position=transform.position;
				go.transform.rotation=Quaternion.AngleAxis(wsp*Time.deltaTime,Vector3.forward)*go.transform.rotation;//rotate
			}
			
			yield return null;
		}
		
		//stop sound
		if (audioSource!=null)
		{
			audioSource.Stop();
		}
		
		//disable lasers
		for (int i=0;i<lasers.Count;i++)
		{
			DepthSpawner.instance.Disable(lasers[i].gameObject);
		}
		lasers.Clear();
		
		gameObject.SetActive(false);
	}
}
