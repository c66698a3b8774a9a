/*
 * Holds only a RectTransform's anchoredPosition, anchors and sizeDelta, with no position, scale or
 * rotation. Store and CopyValues copy the same four fields in opposite directions. TryStore skips
 * the capture unless the transform is flagged changed.
 */
using System;
using UnityEngine;

[Serializable]
public class RectTransformPropertiesHolder : IBaseDataHolder<RectTransform>
{
    public Vector2 anchoredPosition;
    public Vector2 anchorMax;
    public Vector2 anchorMin;
    public Vector2 sizeDelta;

    public void TryStore(RectTransform rt)
    {
        if (rt.hasChanged)
            Store(rt);
    }

    public virtual void Store(RectTransform rt)
    {
        this.anchoredPosition = rt.anchoredPosition;
        this.anchorMax = rt.anchorMax;
        this.anchorMin = rt.anchorMin;
        this.sizeDelta = rt.sizeDelta;
    }

    public virtual void CopyValues(ref RectTransform rt)
    {
        rt.anchoredPosition = anchoredPosition;
        rt.anchorMax = this.anchorMax;
        rt.anchorMin = this.anchorMin;
        rt.sizeDelta = this.sizeDelta;
    }

}
