/*
 * Drifts this object sideways at 0.8 units per second, right for leftOrRight 0 and left for 1,
 * while it scrolls vertically at the shared drop speed.
 */
using UnityEngine;

public class SCPlatformController : MonoBehaviour {

    public int leftOrRight;

    // Update is called once per frame
    void Update () {
        if(leftOrRight == 0)
        {
            transform.Translate(new Vector2(0.8f, NGUIGameController.Instance.DropDownSpeed) * Time.deltaTime);
        }
        if (leftOrRight == 1)
        {
            transform.Translate(new Vector2(-0.8f, NGUIGameController.Instance.DropDownSpeed) * Time.deltaTime);
        }
    }
}
