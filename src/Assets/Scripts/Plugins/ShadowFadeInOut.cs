/*
 * Fades the alpha of this object's SpriteRenderer between MIN_OPACITY and MAX_OPACITY, one step
 * per frame, then calls an optional callback.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ShadowFadeInOut : MonoBehaviour {

    public float MIN_OPACITY = 0;
    public float MAX_OPACITY = 0.69412f;

    public float fadeInStep = 0.05f;
    public float fadeOutStep = 0.07f;

    public void FadeIn(System.Action a = null)
    {
        StartCoroutine(fadeIn(GetComponent<SpriteRenderer>(), fadeInStep, a));
    }

    public void FadeOut(System.Action a = null)
    {
        StartCoroutine(fadeOut(GetComponent<SpriteRenderer>(), fadeOutStep, a));
    }

    private IEnumerator fadeIn(SpriteRenderer panel, float step, System.Action callback)
    {
        setOpacity(panel, MIN_OPACITY);
        float opac = MIN_OPACITY;

        // Runs one step past the limit: with step 0.05 it sets 0, 0.05, … 0.70, then stops at
        // 0.75, so the last alpha is slightly above MAX.
        while (opac < MAX_OPACITY + step)
        {
            setOpacity(panel, opac);
            yield return null;
            opac += step;
        }    

        // Runs one frame after the last alpha is set.
        if (callback != null)
            callback();
    }

    private IEnumerator fadeOut(SpriteRenderer panel, float step, System.Action callback)
    {
        setOpacity(panel, MAX_OPACITY);
        float opac = MAX_OPACITY;

        // With step 0.07 it sets 0.69412, 0.62412, … and ends at about -0.006, just under MIN.
        while (opac > MIN_OPACITY - step)
        {
            setOpacity(panel, opac);
            yield return null;
            opac -= step;
        }

        if (callback != null)
            callback();
    }

    private void setOpacity(SpriteRenderer panel, float opacity)
    {
        var colorTemp = panel.color;
        colorTemp.a = opacity;
        panel.color = colorTemp;
    }

    private void setOpacity(Image panel, float opacity)
    {
        var colorTemp = panel.color;
        colorTemp.a = opacity;
        panel.color = colorTemp;
    }
}
