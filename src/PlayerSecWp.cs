/*
 * Runs the player's two secondary weapons: index 0 is the sonic pulse and index 1 the missile
 * launcher. A weapon counts as available while its component is enabled. selected is -1 when
 * neither is available. Ammo is counted here, the current weapon is shown in a swipe button, and
 * Fire2 fires it. For a missile, a click opens TargetLock at a slowed time scale, OnTargetLock
 * fires the launcher, and HitEnemy or HitFailed restores normal time.
 */
using UnityEngine;

public class PlayerSecWp : MonoBehaviour {
	public SonicPulse			sonicPulse;
	public UISwipeItem			sonicPulseSI;
	public UILabel				sonicPulseLabel;
	public int					nPulses;
	public MissileLauncher		misLauncher;
	public UISwipeItem			misLauncherSI;
	public UILabel				misLauncherLabel;
	public TargetLock			targetLock;
	public int					nMis;
	public UIButtonSwipe		swipeBut;

	public float misLauncherTimeScale = .4f;

	int			selected	= -1;
	bool		missileActive;
	bool		cc			= true;  // current control

	void Start () {
		// Starts with nothing selected, so the button stays hidden unless a weapon has ammo. If
		// both have ammo, the missile launcher is selected last and wins.
		Select(-1);
		sonicPulse.gameObject.SetActive(false);
		if (sonicPulse.enabled) {
			if (nPulses == 0)
				sonicPulse.enabled = false;
			else
				Select(0);
		}
		misLauncher.gameObject.SetActive(false);
		if (misLauncher.enabled) {
			if (nMis == 0)
				misLauncher.enabled = false;
			else
				Select(1);
		}
		targetLock.gameObject.SetActive(false);
		targetLock.targetLockSlider.gameObject.SetActive(false);
		targetLock.targetLockBG.gameObject.SetActive(false);
	}
	
	void Update () {
		bool cc_ = PlayerShip.instance.canControl && !PlayerShip.instance.respawning;
		// On the frame that control changes, only the visibility switch happens. Firing waits
		// until the next frame.
		if (cc_ != cc) {
			if (!cc_) {
				// must switch items off
				sonicPulse.gameObject.SetActive(false);
				misLauncher.gameObject.SetActive(false);
				swipeBut.gameObject.SetActive(false);
				targetLock.gameObject.SetActive(false);
			} else if (cc_ && selected != -1)
				swipeBut.gameObject.SetActive(true);
			cc = cc_;
			return;
		}

		// update values
		switch (selected) {
		case 0:
			sonicPulseLabel.text = "" + nPulses;
			// Once the last pulse has finished and its object is inactive, the pulse is retired
			// and the selection moves on.
			if (!sonicPulse.gameObject.activeInHierarchy
			&&  nPulses == 0) {
				sonicPulse.enabled = false;
				Swipe(1);
			}
			break;
		case 1:
			misLauncherLabel.text = "" + nMis;
			break;
		}
		
		// fire
		if (Input.GetButtonDown("Fire2"))
			WpClick();
	}

	/// <summary>
	/// AddPO the specified type and n.
	/// </summary>
	/// <param name="type">0:pulse, 1:missile launcher</param> 
	public void AddPO(int type, int n) {
		switch (type) {
		case 0:
			nPulses += n;
			sonicPulse.enabled = true;
			Select(0);
			break;
		case 1:
			nMis += n;
			misLauncher.enabled = true;
			Select(1);
			break;
		}
	}

	void WpClick() {
		switch (selected) {
		case 0:
			// pulse
			if (!sonicPulse.gameObject.activeInHierarchy) {
				sonicPulse.gameObject.SetActive(true);
				nPulses --;
			}
			break;
		case 1:
			// Clicks are ignored while a missile flies. A second click closes TargetLock, and its
			// OnDisable puts the time scale back to 1.
			if (!missileActive) {
				// toggle active
				bool active = targetLock.gameObject.activeSelf;
				if (!active)
					// slow down
					Time.timeScale = misLauncherTimeScale;
				targetLock.gameObject.SetActive(!active);
				// subscribe to callback
				targetLock.lockedCallBack = gameObject;
			}
			break;
		}
	}
	/// <summary>
	/// TargetLock sends this message after it deactivates and has reset time to 1, so the slowed
	/// scale is set again for the missile's flight.
	/// </summary>
	void OnTargetLock(EnemyAbs e) {
		Time.timeScale = misLauncherTimeScale;
		// fire missile
		misLauncher.gameObject.SetActive(true);
		misLauncher.target = e.transform;		
		misLauncher.hitCallBack = gameObject;
		misLauncher.Fire();
		nMis --;
		missileActive = true;
	}
	void HitEnemy(EnemyAbs e) {
		HitFailed();
	}
	void HitFailed() {
		Time.timeScale = 1;
		missileActive = false;
		if (nMis == 0) {
			misLauncher.enabled = false;
			Swipe(1);
		}
	}
	void SwipeForward() {
		Swipe(1);
	}
	void Swipe(int dir) {
		// With two weapons this alternates between them: from 1 with dir 1, (1+1+2)%2 is 0, and
		// from -1 it gives 0.
		int iwp_ = (selected + dir + 2) % 2;
		if (iwp_ == 0)
		if (sonicPulse.enabled)
			Select(iwp_);
		if (iwp_ == 1)
		if (misLauncher.enabled)
			Select(iwp_);
		// If the target weapon is unavailable, a selection of an unavailable weapon is cleared. An
		// empty launcher with the pulse disabled ends at -1.
		if (selected == 0 && !sonicPulse.enabled)
			Select(-1);
		if (selected == 1 && !misLauncher.enabled)
			Select(-1);
	}
	void Select(int iwp) {
		switch (iwp) {
		case -1:
			swipeBut.gameObject.SetActive(false);
			break;
		case 0:
			swipeBut.gameObject.SetActive(true);
			swipeBut.NextItem(sonicPulseSI.gameObject);
			break;
		case 1:
			swipeBut.gameObject.SetActive(true);
			swipeBut.NextItem(misLauncherSI.gameObject);
			break;
		}
		selected = iwp;
	}
	public void EnableWP(int iwp) {
		switch (iwp) {
		case 0:
			sonicPulse.enabled = true;
			break;
		case 1:
			misLauncher.enabled = true;
			break;
		}
		Select(iwp);
	}
}
