/*
 * Finds an EffectSettings by searching each ancestor's children, moving upward from the parent. It
 * then sends it an empty CollisionInfo on Start, and again each time the object is re-enabled.
 */
using UnityEngine;

public class OnStartSendCollision : MonoBehaviour {

	EffectSettings effectSettings;

	bool isInitialized = false;

	void GetEffectSettingsComponent (Transform tr){
		Transform currentTransfrom = tr.parent;
		
		if (currentTransfrom!=null){

			effectSettings = currentTransfrom.GetComponentInChildren<EffectSettings>();

			if (effectSettings == null)
				GetEffectSettingsComponent(currentTransfrom.transform);
		}
	}

	void Start () {
		GetEffectSettingsComponent(transform);

		effectSettings.OnCollisionHandler(new CollisionInfo());

		isInitialized = true;
	}

	void OnEnable () {

		// isInitialized keeps the first OnEnable, which runs before Start, from calling before the
		// search has run.
		if (isInitialized)
			effectSettings.OnCollisionHandler(new CollisionInfo());

	}
}
