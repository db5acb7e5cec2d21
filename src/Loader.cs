/*
 * Waits one second after start, then loads the scene at build index 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Loader : MonoBehaviour
{
	void Start()
	{
		StartCoroutine(Load());	
	}
	IEnumerator Load()
	{
		yield return new WaitForSeconds(1);
		Application.LoadLevel(1);
	}		
}
