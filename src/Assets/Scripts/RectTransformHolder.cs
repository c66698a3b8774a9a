/*
 * Extends the Transform snapshot with RectTransform anchor and size fields. TryStore captures only
 * when Unity flags the transform as changed. CopyValues writes the base Transform values before
 * the anchor values.
 */
using System;
using System.Xml.Serialization;

using UnityEngine;

[Serializable]
public class RectTransformHolder : TransformHolder
{
    public Vector2 anchoredPosition;
    public Vector2 anchorMax;
    public Vector2 anchorMin;
    public Vector2 sizeDelta;

    public virtual void TryStore(RectTransform t)
    {
        if (t.hasChanged)
            Store(t);
    }

    protected virtual void Store(RectTransform rt)
    {
        base.Store(rt);
        this.anchoredPosition = rt.anchoredPosition;
        this.anchorMax = rt.anchorMax;
        this.anchorMin = rt.anchorMin;
        this.sizeDelta = rt.sizeDelta;
    }

    public override void CopyValues(ref RectTransform rt)
    {
        // Restores position, scale and rotation first, so the anchor and size values set below are
        // applied last.
        base.CopyValues(ref rt);
        rt.anchoredPosition = anchoredPosition;
        rt.anchorMax = this.anchorMax;
        rt.anchorMin = this.anchorMin;
        rt.sizeDelta = this.sizeDelta;
    }
}
