/*
 * Turns on only the collider whose index matches the current language, again each time the
 * language changes while this object is enabled.
 */
using UnityEngine;

public class LocalizeUpdate : MonoBehaviour {

	[SerializeField]
	protected Collider2D[] colliders;

	void OnEnable(){
		Localization.LocalizationUpdate += UpdateCollider;
		UpdateCollider ();
	}

	public virtual void UpdateCollider(){
		int index = Localization.MLanguageIndex;
		// -1 means no language index is set, so the collider states are left as they were.
		if (index == -1) {
			return;
		}
		for (int i = 0; i < colliders.Length; i++) {
			// For example, index 1 with three colliders enables only colliders[1]. An index of the
			// array length or more disables them all.
			colliders [i].enabled = i == index ? true : false;
		}
	}

	void OnDisable(){
		Localization.LocalizationUpdate -= UpdateCollider;
	}
}
