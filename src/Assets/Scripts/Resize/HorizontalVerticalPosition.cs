/*
 * Moves an object between a landscape layout and a portrait layout. UpdateOrientation picks the
 * Horizontal (landscape) or Vertical (portrait) parent and position. It writes anchoredPosition
 * when the object has a RectTransform and localPosition when it does not. On the first call, a
 * matching entry in PlatformOverrides can replace those four values. Awake caches the components
 * and checks whether any ancestor holds a ScrollRect; if one does and the object is active, the
 * change is applied one frame later through a coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class HorizontalVerticalPosition : MonoBehaviour {

    public Vector2 Horizontal;
    public Vector2 Vertical;
    public Transform HorizontalParent;
    public Transform VerticalParent;
    public List<HVPositionPlatformSettings> PlatformOverrides;

    RectTransform rectTransform;
    TextMesh text;

    /// <summary>
    /// Set after the first update, so override values are copied at most once, whatever orientation
    /// later calls pass.
    /// </summary>
    bool platformSettingsApplyed = false;
    /// <summary>
    /// Decided once in Awake, so a later reparent under or out of a ScrollRect does not change it.
    /// </summary>
    bool delayedRepositioning = false;

    void Awake() {
        rectTransform = GetComponent<RectTransform>();
        text = GetComponent<TextMesh>();
        InitializeDelayedRepositioning();
    }



    public void UpdateOrientation(bool isLandscape) {

        System.Action UpdatePositionAction = () =>
        {

            //start platform override
            if (!platformSettingsApplyed) {

                HVPositionPlatformSettings matchedPlatformOverride = null;

                // Only the entry whose Platform is Android is matched; if there is none, the
                // inspector values stay in use.
                matchedPlatformOverride = PlatformOverrides.Find((x) => x.Platform == GlobalVar.SupportedPlatforms.Android);

                if (matchedPlatformOverride != null) {
                    Horizontal = matchedPlatformOverride.Horizontal;
                    Vertical = matchedPlatformOverride.Vertical;
                    HorizontalParent = matchedPlatformOverride.HorizontalParent;
                    VerticalParent = matchedPlatformOverride.VerticalParent;
                }
                platformSettingsApplyed = true;
            }

            //parent changing
            if ((HorizontalParent != null) && (VerticalParent != null)) {
                if (rectTransform != null) {
                    transform.SetParent(isLandscape ? HorizontalParent : VerticalParent, false);
                } else {
                    transform.parent = isLandscape ? HorizontalParent : VerticalParent;
                }
            }


            if (rectTransform != null) {
                rectTransform.anchoredPosition = isLandscape ? Horizontal : Vertical;
            } else {
                transform.localPosition = isLandscape ? Horizontal : Vertical;
            }

            if (text != null) {
                if (gameObject.name == "ScoreText" && isLandscape) {
                    text.anchor = TextAnchor.MiddleCenter;
                } else {
                    text.anchor = TextAnchor.MiddleCenter;
                }
            }
        };

        //if "Stencil buffer" hack is present and object is alive - we have to use coroutine
        //to post all changes next frame otherwise it will be ignored
        if (delayedRepositioning && gameObject.activeInHierarchy) {
            // StartCoroutine needs an active object, so inactive objects take the immediate
            // branch.
            StartCoroutine(NextFrameCoroutine(UpdatePositionAction));
        } else {
            UpdatePositionAction();
        }

    }


    void InitializeDelayedRepositioning() {
        delayedRepositioning = false;

        //Lasy find if ScrollRect is parent
        Transform trans = transform.parent;
        // Walks up the ancestors, stopping at the first ScrollRect found or at the root.
        while ((trans != null) && !delayedRepositioning) {
            delayedRepositioning |= (trans.GetComponent<ScrollRect>() != null);
            trans = trans.parent;
        }
    }

    IEnumerator NextFrameCoroutine(System.Action action) {
        yield return null;
        action();
    }

}
