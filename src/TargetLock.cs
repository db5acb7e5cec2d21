/*
 * Target-lock reticle. On enable it gathers every active EnemyAbs with a screen-space box and
 * locks a random one. It then runs a countdown in real time. Background clicks lock the enemy
 * under the touch or leave the reticle empty. When the countdown passes targetLockingDt, the
 * object deactivates and, if something is locked, sends OnTargetLock to lockedCallBack. tlEa and
 * tlBounds are parallel lists sharing indices.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetLock : MonoBehaviour {
	UICamera					uicam;
	public UISlider	targetLockSlider;
	public UIButtonMessage 		targetLockBG;
	
	#region target lock
	public EnemyAbs		curTargetLocked;
	List<EnemyAbs>		tlEa;
	List<Bounds>		tlBounds;
	Bounds				tltBounds;
	
	public float		targetLockingDt = 1;
	float				tlt;

	Vector2				lastClick;
	
	public GameObject	lockedCallBack;
	public bool debug = true;

	void Start() {
		uicam	= GetComponentInParent<UICamera>();
		targetLockSlider.gameObject.SetActive(false);
		targetLockBG.gameObject.SetActive(false);
	}
	
	void Update() {
		// follow if target
		if (curTargetLocked != null) {
			int ie = tlEa.IndexOf(curTargetLocked);
			// The target is projected to the screen through the main camera, then back to world
			// space through the UI camera, keeping the reticle's own z.
			Vector3 p = Camera.main.WorldToScreenPoint(curTargetLocked.transform.position);
			transform.position = UtilMath.SetZ(
				uicam.camera.ScreenToWorldPoint(p), transform.position.z);
		}
		
		// update counter
		float pt = (Time.realtimeSinceStartup - tlt) / targetLockingDt;
		targetLockSlider.sliderValue = Mathf.Lerp(0, 1, pt);
		if (pt > 1) {
			// Deactivating first runs OnDisable, which resets the time scale before the callback
			// is sent.
			gameObject.SetActive(false);
			if (curTargetLocked != null && lockedCallBack != null)
				lockedCallBack.SendMessage("OnTargetLock", curTargetLocked);
		}
	}
	void OnTGBClick() {
		// find first bounds containing
		for (int ie=0; ie<tlEa.Count; ie++) {
			EnemyAbs e = tlEa[ie];
			Bounds b = Util.getWorldBounds(e.gameObject);
			Vector3 p = Camera.main.WorldToScreenPoint(e.transform.position);
			Vector3 s = Camera.main.WorldToScreenPoint(b.max)
						    - Camera.main.WorldToScreenPoint(b.min);
			tlBounds[ie] = new Bounds(p, s);
			
			// also store last click
			Vector2 p2 = lastClick = UICamera.currentTouch.pos;
			// Using the box's own z means only x and y decide containment.
			if (tlBounds[ie].Contains(new Vector3(p2.x, p2.y, p.z))) {
				SetTargetLock(ie);
				return;
			}
		}

		// With no enemy hit, the reticle sits at the touch at normal size and holds no lock, so
		// the countdown ends without a callback.
		Vector3 p3 = UICamera.currentTouch.pos;
		transform.position = UtilMath.SetZ(
			uicam.camera.ScreenToWorldPoint(p3), transform.position.z);
		transform.localScale = Vector3.one;
		
		curTargetLocked = null;
	}
	/// <summary>
	/// The scale is the ratio of the enemy's box to the reticle's box: a box 120 pixels wide
	/// against a 60-pixel reticle gives 2.
	/// </summary>
	void SetTargetLock(int ie) {
		transform.position = UtilMath.SetZ(
			uicam.camera.ScreenToWorldPoint(tlBounds[ie].center), transform.position.z);
		
		// tltBounds is the reticle's size at scale one, so the scale is the size ratio.
		Vector3 ss = new Vector3(
			tlBounds[ie].size.x/tltBounds.size.x,
			tlBounds[ie].size.y/tltBounds.size.y,
			tlBounds[ie].size.z/tltBounds.size.z);
		transform.localScale = ss;
		
		curTargetLocked = tlEa[ie];
	}
	void OnEnemyEnable(EnemyAbs e) {
		Bounds b = Util.getWorldBounds(e.gameObject);
		Vector3 p = Camera.main.WorldToScreenPoint(e.transform.position);
		Vector3 s = Camera.main.WorldToScreenPoint(b.max)
						   - Camera.main.WorldToScreenPoint(b.min);
		tlEa.Add(e);
		tlBounds.Add(new Bounds(p, s));
	}
	void OnEnemyDisable(EnemyAbs e) {
		// Removing at the same index keeps both lists aligned. An enemy that was never added is
		// ignored.
		int i = tlEa.IndexOf(e);
		if (i != -1) {
			tlEa.RemoveAt(i);
			tlBounds.RemoveAt(i);
		}
		// A lock on an enemy that is gone is cleared, as a miss clears it.
		if (e == curTargetLocked)
			curTargetLocked = null;
	}
	void OnEnable () {
		// The first enable comes before Start has found the UI camera, so it does nothing.
		if (uicam == null) return;
		// collect Bounds of all targetable enemies
		tlEa = new List<EnemyAbs>();
		tlBounds = new List<Bounds>();
		foreach (EnemyAbs e in FindObjectsOfType(typeof(EnemyAbs)) as EnemyAbs[]) {
			OnEnemyEnable(e);
		}
		EnemyAbs.genCallBack = gameObject;

		// The reticle is measured at scale one, through the UI camera that shows it.
		transform.localScale = Vector3.one;
		Bounds b = Util.getWorldBounds(gameObject);
		tltBounds = new Bounds(
			uicam.camera.WorldToScreenPoint(b.center),
			uicam.camera.WorldToScreenPoint(b.max)
				- uicam.camera.WorldToScreenPoint(b.min));
		curTargetLocked = null;
		if (tlEa.Count > 0) {
			// The upper bound is exclusive, so any index can be chosen.
			int ir = Random.Range(0, tlEa.Count);
			SetTargetLock(ir);
		}
		
		targetLockSlider.gameObject.SetActive(true);
		targetLockBG.gameObject.SetActive(true);
		tlt = Time.realtimeSinceStartup;
	}
	
	void OnDisable() {
		if (uicam == null) return;
		// Normal time comes back whenever the lock closes, by timeout or by a toggle from the
		// weapon button.
		Time.timeScale = 1;
		
		// em is global
		EnemyAbs.genCallBack = null;
		targetLockSlider.gameObject.SetActive(false);
		targetLockBG.gameObject.SetActive(false);
	}
	void OnGUI() {
		if (Application.isEditor && debug) {
			GUI.color = Color.red;
			int i=0;
			// GUI rectangles measure y from the top, so screen y is flipped.
			foreach (Bounds b in tlBounds) {
				EnemyAbs e = tlEa[i++];
				Vector3 p = Camera.main.WorldToScreenPoint(e.transform.position);
				Vector3 s = b.size;
				GUI.Box(new Rect(p.x - s.x/2, Screen.height - (p.y + s.y/2), s.x, s.y), "");
			}
			// last click
			GUI.Box(new Rect(lastClick.x, Screen.height - lastClick.y, 10,10), "");
		}
	}
	#endregion
}
