/*
 * Orbits this object around rotatePoint at rotateSpeed degrees per second, counterclockwise when
 * leftOrRight is 0 and clockwise when it is 1, and destroys itself once rotatePoint is inactive in
 * the hierarchy.
 */
using UnityEngine;

public class RotatorController : MonoBehaviour
{
    public GameObject rotatePoint;
    /// <summary>
    /// Any value other than 0 or 1 leaves the object unrotated.
    /// </summary>
    public int leftOrRight;
    /// <summary>
    /// 旋转的速度
    /// </summary>
    public float rotateSpeed = 90;

    void Update()
    {
        //马达关闭时将其销毁
        if (!rotatePoint.activeInHierarchy)
        {
            Destroy(gameObject);
        }
        else
        {
            //绕着某个点按固定方向逆时针旋转
            if (leftOrRight == 0)
                transform.RotateAround(rotatePoint.transform.position, Vector3.forward, rotateSpeed * Time.deltaTime);
            //绕着某个点按固定方向顺时针旋转
            if (leftOrRight == 1)
                transform.RotateAround(rotatePoint.transform.position, -Vector3.forward, rotateSpeed * Time.deltaTime);
        }
    }
}
