/*
 * Scrolls this object vertically each frame at the shared drop speed and destroys it once its
 * local y falls below -2500.
 */
using UnityEngine;

public class PointController : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        transform.Translate(new Vector2(0, NGUIGameController.Instance.DropDownSpeed) * Time.deltaTime);

        if (transform.localPosition.y < -2500)
        {
            Destroy(gameObject);
        }
    }
}
