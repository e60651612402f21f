using UnityEngine;

/// <summary>
/// Applies the base class's language-index rule to the spark colliders as well.
/// </summary>
public class LocalizeUpdateCharacter : LocalizeUpdate {
	
	[SerializeField]
	private Collider2D[] sparkColliders;

	/// <summary>
	/// The base class subscribes this method as a delegate to a virtual method, so language changes
	/// run this override.
	/// </summary>
	public override void UpdateCollider(){
		int index = Localization.MLanguageIndex;
		if (index == -1) {
			return;
		}
		for (int i = 0; i < colliders.Length; i++) {
			colliders [i].enabled = i == index ? true : false;
		}
		for (int i = 0; i < sparkColliders.Length; i++) {
			sparkColliders [i].enabled = i == index ? true : false;
		}
	}
}
