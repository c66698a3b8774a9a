/*
 * Resizes a RectTransform by setting sizeDelta to the inherited Horizontal value in landscape or
 * Vertical in portrait.
 */
using UnityEngine;
using System;

public class HorizontalVerticalRectSize : HorizontalVerticalScale {

    public override void UpdateOrientation(Boolean isLandscape) {
        // Looked up on first use; a missing RectTransform throws MissingComponentException rather
        // than failing at the assignment.
        if (rectTransform == null) {
            rectTransform = GetComponent<RectTransform>();
            if (rectTransform == null) {
                throw new MissingComponentException("RectTransform is missing!");
            }
        }

        rectTransform.sizeDelta = isLandscape ? Horizontal : Vertical;
    }
}
