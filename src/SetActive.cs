/*
 * Lets UI events switch this GameObject on or off.
 */
using UnityEngine;

public class SetActive : MonoBehaviour {

	public void ObjectActivate() {
        gameObject.SetActive(true);
    }

    public void ObjectDeactivate() {
        gameObject.SetActive(false);
    }
}
