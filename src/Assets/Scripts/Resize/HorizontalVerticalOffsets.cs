using UnityEngine;

// Moves the object by an offset from where it was placed, one offset for each orientation.
public class HorizontalVerticalOffsets : MonoBehaviour {

    public Vector3 Horizontal;
    public Vector3 Vertical;

    bool initialized = false;
    Vector3 initPosition;

    public void UpdateOrientation(bool isLandscape) {
        if (!initialized) {
            initPosition = transform.localPosition;
            initialized = true;
        }

        transform.localPosition = initPosition + (isLandscape ? Horizontal : Vertical);
    }
}
