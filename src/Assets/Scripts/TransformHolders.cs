/*
 * Captures a Transform's local position, scale, rotation and both Euler-angle sets in Store, and
 * writes them back through either CopyValues overload. RectTransformHolder builds on this class.
 */
using System;
using System.Xml.Serialization;

using UnityEngine;

[Serializable]
public class TransformHolder : IBaseDataHolder<Transform>
{
    public Vector3 localPosition;
    public Vector3 localScale;
    /// <summary>
    /// This field is private, so neither Unity nor XmlSerializer serializes it, and it is kept only
    /// in memory.
    /// </summary>
    Quaternion localRotation;
    public Vector3 eulerAngles;
    public Vector3 localEulerAngles;

    public void TryStore(Transform t)
    {
        if (t.hasChanged)
            Store(t);
    }

    #region IBaseDataHolder<Transform> Members
    public void Store(Transform t)
    {
        localPosition = t.localPosition;
        localScale = t.localScale;
        localRotation = t.localRotation;
        eulerAngles = t.eulerAngles;
        localEulerAngles = t.localEulerAngles;
    }

    public void CopyValues(ref Transform t)
    {
        t.localPosition = localPosition;
        t.localScale = localScale;
        // Rotation is set three times here; each Euler assignment overrides the previous one, so
        // localEulerAngles decides the final rotation.
        t.localRotation = localRotation;
        t.eulerAngles =  eulerAngles;
        t.localEulerAngles = localEulerAngles;
    }

    public virtual void CopyValues(ref RectTransform rt)
    {
        rt.localPosition = this.localPosition;
        rt.localScale = this.localScale;
        rt.localRotation = this.localRotation;
        rt.eulerAngles = this.eulerAngles;
        rt.localEulerAngles = this.localEulerAngles;
    }
    #endregion
}
