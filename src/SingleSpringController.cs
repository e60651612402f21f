/*
 * Moves an obstacle sideways while it scrolls with the shared drop speed, turning at local x
 * bounds: side 0 travels between -1000 and 0, side 1 between 0 and 1000.
 */
using UnityEngine;

public class SingleSpringController : MonoBehaviour
{
    public int leftOrRight;
    private Vector2 speed;

    void Start()
    {
        // The vertical speed is read here and again at each turn, so a change to DropDownSpeed
        // takes effect only after the next turn.
        speed = new Vector2(1, NGUIGameController.Instance.DropDownSpeed);
        if (leftOrRight == 1)
            speed.x *= -1;
    }

    void Update()
    {
        Movement();
    }

    //一些障碍物往左右移动
    void Movement()
    {
        if (leftOrRight == 0)
        {
            transform.Translate(speed * Time.deltaTime);

            // The speed.x sign check makes the turn happen once per crossing, not on every frame
            // spent beyond the bound.
            if (transform.localPosition.x > 0 && speed.x > 0)
            {
                // Side 0 starts right at 1, then moves left at 0.8 and right at 1.2; side 1
                // mirrors this.
                speed = new Vector2(-0.8f, NGUIGameController.Instance.DropDownSpeed);
            }
            else if (transform.localPosition.x < -1000 && speed.x < 0)
            {
                speed = new Vector2(1.2f, NGUIGameController.Instance.DropDownSpeed);
            }
        }
        if (leftOrRight == 1)
        {
            transform.Translate(speed * Time.deltaTime);
            if (transform.localPosition.x > 1000 && speed.x > 0)
            {
                speed = new Vector2(-1.2f, NGUIGameController.Instance.DropDownSpeed);
            }
            else if (transform.localPosition.x < 0 && speed.x < 0)
            {
                speed = new Vector2(0.8f, NGUIGameController.Instance.DropDownSpeed);
            }
        }
    }
}
