/*
 * Base class for weapon pods. Fire may first animate a trigger transform before calling the
 * subclass's FireAfterTrigger. FireStart and FireEnd set the firing flag that subclasses poll in
 * their own Update. The sound helpers play either a one-shot clip or a looped clip on the shared
 * audio source.
 */
using UnityEngine;
using System.Collections;

public class WeaponPod : MonoBehaviour
{
	public enum Mode
	{
		Auto,
		Manual,
	}
	public Mode mode;
	public Transform trigger;
	public Vector3 triggerAmt;
	public float dtTrigger = 0.2f;
	public AudioClip fireSound;
	public float fireVolume = 0.5f;
	public AudioSource audioSource;

	/// <summary>
	/// Set only by FireStart and FireEnd; subclasses read it to decide whether to keep firing.
	/// </summary>
	protected bool firing = false;

	void OnEnable ()
	{
	}

	void OnDisable ()
	{
		// A pod that is firing is stopped on disable, so a looped sound or beam does not outlive
		// the pod.
		if (firing) {
			FireEnd ();
		}
	}

	/// <summary>
	/// With a trigger, the shot is delayed by dtTrigger while the trigger moves out; without one,
	/// it fires at once.
	/// </summary>
	public virtual void Fire ()
	{
		if (trigger != null) {
			StartCoroutine (TF());
		} else {
			FireAfterTrigger();
		}
	}

	/// <summary>
	/// Moves the trigger from its rest position to rest plus triggerAmt over dtTrigger seconds,
	/// fires, then moves it back over another dtTrigger.
	/// </summary>
	IEnumerator TF ()
	{
		float t0 = Time.time;
		Vector3 p0 = trigger.localPosition;
		while (Time.time < t0 + dtTrigger) {
			// The interpolation factor grows from 0 toward 1; with dtTrigger 0.2, 0.1 s in gives
			// halfway.
			trigger.localPosition = Vector3.Lerp(p0, p0 + triggerAmt, (Time.time - t0) / dtTrigger);
			yield return null;
		}

		FireAfterTrigger ();

		t0 = Time.time;
		while (Time.time < t0 + dtTrigger) {
			trigger.localPosition = Vector3.Lerp(p0 + triggerAmt, p0, (Time.time - t0) / dtTrigger);
			yield return null;
		}
	}

	public virtual void FireStart ()
	{
		firing = true;
	}
	public virtual void FireEnd ()
	{
		firing = false;
	}
	public virtual void FireAfterTrigger ()
	{
	}

	public void FireSound ()
	{
		if (audioSource != null && fireSound != null) {
			audioSource.PlayOneShot (fireSound, fireVolume);
		}
	}
	/// <summary>
	/// A looped clip for continuous weapons, which must be stopped by FireSoundOff.
	/// </summary>
	public void FireSoundOn ()
	{
		if (audioSource != null && fireSound != null) {
			audioSource.clip = fireSound;
			audioSource.volume = fireVolume;
			audioSource.loop = true;
			audioSource.Play ();
		}
	}
	public void FireSoundOff ()
	{
		if (audioSource != null) {
			audioSource.Stop ();
		}
	}
}
