/*
 * Moves a platform sideways at 0.6 units per second while it scrolls with the shared drop speed,
 * turning at local x bounds: between -1000 and -291 for the left obstacle, and between 291 and
 * 1000 otherwise.
 */
using UnityEngine;

public class SpringPlatformController : MonoBehaviour
{
    /// <summary>
    /// isLeft sets only the starting direction, rightward when true; leftObstacle chooses the
    /// bounds.
    /// </summary>
    public bool isLeft;
    public bool leftObstacle;
    private Vector2 speed;
    
    void Start()
    {
        // DropDownSpeed is read only here, so later changes to it don't affect this platform.
        speed = new Vector2(0.6f, NGUIGameController.Instance.DropDownSpeed);
        if(!isLeft)
            speed.x *= -1;
    }

    // Update is called once per frame
    void Update()
    {
        Movement();
    }

    //一些障碍物往左右移动
    void Movement()
    {
        if (leftObstacle)
        {
            transform.Translate(speed * Time.deltaTime);

            // The sign check makes one flip per crossing, not a flip on every frame spent beyond
            // the bound.
            if (transform.localPosition.x > -291 && speed.x > 0)
            {
                speed.x *= -1;
            }
            else if (transform.localPosition.x < -1000 && speed.x < 0)
            {
                speed.x *= -1;
            }
        }
        if (!leftObstacle)
        {
            transform.Translate(speed * Time.deltaTime);

            if (transform.localPosition.x > 1000 && speed.x > 0)
            {
                speed.x *= -1;
            }           
            else if (transform.localPosition.x < 291 && speed.x < 0)
            {
                speed.x *= -1;
            }
        }
    }
}
