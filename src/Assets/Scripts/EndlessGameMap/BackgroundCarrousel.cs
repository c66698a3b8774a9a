/*
 * Rotates this object endlessly about its local Z axis at a linear pace, 180 degrees per given
 * time.
 */
using UnityEngine;

public class BackgroundCarrousel : MonoBehaviour
{
    private LTDescr _tweener;

    void Start ()
    {
        SetRotationTime(12.56f);
    }

    public void SetRotationTime( float time)
    {
        _tweener = LeanTween.rotateAroundLocal(gameObject, Vector3.forward, 180f, time);
        _tweener.setEase(LeanTweenType.linear);
        _tweener.setRepeat(-1);
    }
}
