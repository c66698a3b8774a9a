/*
 * Sets the world rotation from Euler angles, Horizontal in landscape and Vertical in portrait; for
 * example, (0,0,90) gives a quarter turn about Z.
 */
using UnityEngine;

public class HorizontalVerticalRotation : MonoBehaviour
{
    public Vector3 Horizontal;

    public Vector3 Vertical;

    public void UpdateOrientation(bool isLandscape)
    {
        Quaternion q = new Quaternion();
        if (isLandscape)
        {
            q.eulerAngles = Horizontal;
        }
        else
        {
            q.eulerAngles = Vertical;
        }
        transform.rotation = q;
    }
}
