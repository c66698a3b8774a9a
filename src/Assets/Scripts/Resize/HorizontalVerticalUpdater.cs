/*
 * Records the current layout of child components into their landscape or portrait slots while
 * trackChanges is on. Start gathers the position, scale and rect-size components under this
 * object, at once in edit mode or after a three-second wait in play mode, then sets initialized.
 * Each later Update checks the screen's aspect ratio and, unless the orientation just flipped,
 * copies every tracked transform's current values into Horizontal in landscape or Vertical in
 * portrait.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class HorizontalVerticalUpdater : MonoBehaviour
{
    //if trackChanges enabled, inspector values and scene may differ during runtime!
    public bool trackChanges = false;

    bool initialized;
    List<HorizontalVerticalPosition> hvps;
    List<HorizontalVerticalScale> hvss;
    List<HorizontalVerticalRectSize> hvrss;
    private bool isLandscape;
    bool wasLandsape;
    static Predicate<HorizontalVerticalScale> pd = delegate (HorizontalVerticalScale item) {
        return item is HorizontalVerticalRectSize;
    };

    private void find()
    {
        hvps = new List<HorizontalVerticalPosition>(gameObject.GetComponentsInChildren<HorizontalVerticalPosition>(true));

        hvrss = new List<HorizontalVerticalRectSize>(gameObject.GetComponentsInChildren<HorizontalVerticalRectSize>(true));

        hvss = new List<HorizontalVerticalScale>(gameObject.GetComponentsInChildren<HorizontalVerticalScale>(true));
        // Rect-size components also match the scale query, so they are removed here to keep them
        // only in hvrss and avoid recording them twice.
        hvss.RemoveAll(pd);
    }

    IEnumerator CoroutineStart() {
        yield return new WaitForSeconds(3f);
        find();
        initialized = true;
        Debug.LogError("HorizontalVerticalUpdater ready for use!");
    }

    void Start()
    {
        
        if (!Application.isPlaying) {
            find();
            initialized = true;
            Debug.LogError("HorizontalVerticalUpdater ready for use!");
        }
        else
            StartCoroutine(CoroutineStart());

    }

    void Update()
    {
        if (initialized && trackChanges)
        {
            // Width over height above 1 means landscape; 1920x1080 gives 1.78, landscape, while a
            // square screen counts as portrait.
            isLandscape = (Screen.width / (float)Screen.height) > 1.0f;

			// On the frame the orientation changes nothing is recorded; recording resumes next
			// frame once wasLandsape has caught up.
			if (wasLandsape != isLandscape) {
			} else {
				updateAll ();
			}
            wasLandsape = isLandscape;
            
        }
    }

    private void updateAll() {
        updatePositions();
        updateScales();
        updateRectSizes();
    }

    private void updatePositions()
    {
        foreach (HorizontalVerticalPosition hvp in hvps)
        {
            if (isLandscape)
            {
                // RectTransforms store their anchored position; other transforms store local
                // position cut to x and y.
                hvp.Horizontal = hvp.transform is RectTransform ? ((RectTransform)hvp.transform).anchoredPosition : (Vector2)hvp.transform.localPosition;
            }
            else
            {
                hvp.Vertical = hvp.transform is RectTransform ? ((RectTransform)hvp.transform).anchoredPosition : (Vector2)hvp.transform.localPosition;
            }
        }
    }

    private void updateScales()
    {
        foreach (HorizontalVerticalScale hvs in hvss)
        {
            if (isLandscape)
            {
                hvs.Horizontal = (Vector2)hvs.transform.localScale;
            }
            else
            {
                hvs.Vertical = (Vector2)hvs.transform.localScale;
            }
        }
    }

    private void updateRectSizes() {
        foreach (HorizontalVerticalScale hvs in hvrss)
        {
            // The stored value is the RectTransform's sizeDelta rather than its scale.
            RectTransform rt = hvs.GetComponent<RectTransform>();
            if(isLandscape)
                {
                    hvs.Horizontal = rt.sizeDelta;
                }
            else
            {
                hvs.Vertical = rt.sizeDelta;
            }
        }
    }

}
