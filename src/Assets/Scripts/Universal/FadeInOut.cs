using UnityEngine;

/// <summary>
/// Gui texture fade in out.
/// </summary>
[RequireComponent(typeof(GUITexture))]
public class FadeInOut : MonoBehaviour
{
    bool _startedIn;
    bool _startedOut;

    public float fadeInSpeed =  1.5f;
    public float fadeOutSpeed = 1.5f;
    public Color fadeOutColor = Color.black;
    public Color fadeInColor =  Color.white;

    private event OnFadeOut _onFadeOut;
    /// <summary>
    /// On fade out
    /// </summary>
    /// <value>The on fade out.</value>
    public event OnFadeOut OnFadeOut
    {
        add { _onFadeOut += value; }
        remove { _onFadeOut -= value; }
    }

    private event OnFadeIn _onFadeIn;
    /// <summary>
    /// on fade in
    /// </summary>
    /// <value>The on fade in.</value>
    public event OnFadeIn OnFadeIn
    {
        add { _onFadeIn += value; }
        remove { _onFadeIn -= value; }
    }

    /// <summary>
    /// Starts the in.
    /// </summary>
    public void StartIn()
    {
        _startedIn = true;
        _startedOut = false;
        // A fade-in starts from fadeOutColor and moves toward fadeInColor.
        GetComponent<GUITexture>().color = fadeOutColor;
        GetComponent<GUITexture>().enabled = true; 
        GetComponent<GUITexture>().pixelInset = new Rect(0,0,Screen.width,Screen.height);
    }

    /// <summary>
    /// Starts the out.
    /// </summary>
    public void StartOut()
    {
        _startedIn = false;
        _startedOut = true; 
        GetComponent<GUITexture>().color = fadeInColor; 
    }

    // Update is called once per frame
    void Update()
    {
        if (_startedIn)
        {
            StartScene();
        }
        if (_startedOut)
        {
            EndScene();
        }

    }

    /// <summary>
    /// Ends the scene.
    /// </summary>
    private void EndScene()
    { 
        GetComponent<GUITexture>().enabled = true;
        FadeOut(); 
        // Lerp by speed times delta only approaches the target. At 1.5 and 0.016 s it closes about
        // 2.4% of the remaining gap per frame, so completion is tested as an RGBA distance within
        // 0.05.
        if (((Vector4)(GetComponent<GUITexture>().color - fadeOutColor)).magnitude <= 0.05f)
        {
            // On completion the colour is set to Color.clear, so the texture is transparent even
            // where it stays enabled.
            GetComponent<GUITexture>().color = Color.clear;
            _startedOut = false;
            // The delegate is copied before the null check so the value that was tested is the one
            // invoked.
            OnFadeOut onFadeOut = _onFadeOut;

            if (!object.ReferenceEquals(null, onFadeOut))
            {
                onFadeOut();
                // The texture is disabled only when a listener exists. Otherwise it stays enabled
                // with a clear colour.
                GetComponent<GUITexture>().enabled = false; 
            }
        }
    }

    /// <summary>
    /// function to gradually change the color of the splash overlay to the fadeInColor
    /// </summary>
    private void FadeIn()
    { 
        // smoothDeltaTime keeps the fade rate steady despite frame-time spikes.
        GetComponent<GUITexture>().color = Color.Lerp(GetComponent<GUITexture>().color, fadeInColor, fadeInSpeed * Time.smoothDeltaTime);
    }

    /// <summary>
    ///  function to gradually change the color of the splash overlay to the fadeOutColor 
    /// </summary>
    private void FadeOut()
    { 
        GetComponent<GUITexture>().color = Color.Lerp(GetComponent<GUITexture>().color, fadeOutColor, fadeOutSpeed * Time.smoothDeltaTime);
    }

    private void StartScene()
    {   
        FadeIn();
        if (((Vector4)(GetComponent<GUITexture>().color - fadeInColor)).magnitude <= 0.05f)
        {
            GetComponent<GUITexture>().color = Color.clear;
            _startedIn = false;
            OnFadeIn onFadeIn = _onFadeIn;
            if (!object.ReferenceEquals(null, onFadeIn))
            {
                onFadeIn();
            }
        }
    }
}
