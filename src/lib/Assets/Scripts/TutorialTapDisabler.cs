/*
 * Forbids clover taps while the pointer is held down on this object.
 */
using UnityEngine;

public class TutorialTapDisabler : MonoBehaviour
{
    void OnMouseDown()
    {
        Clover.isForbidenToTap = true;
    }

    void OnMouseUp()
    {
        Clover.isForbidenToTap = false;
    }
}
