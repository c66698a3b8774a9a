/*
 * Keeps one persistent full-screen loading overlay that follows whichever camera is current.
 * Static Activate and Deactivate toggle it through the surviving Instance and switch the back key
 * off while it shows. Each toggle applies scale and position at once. LateUpdate then repeats this
 * every frame while enabled, resizing for landscape or portrait. Subscribers to OnDeactivation run
 * whenever it is hidden.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(SpriteRenderer))]
public class LoadingScreenManager : MonoBehaviour
{
    public static LoadingScreenManager Instance;
    public bool IsEnabled;

    SpriteRenderer spriteRenderer;
    SpriteRenderer image;
    TextMesh text;
    bool isLandscape;

	private Camera mainCamera {
		// Falls back to Camera.current when no camera is tagged MainCamera; the result can still
		// be null, which the update methods check.
		get { return Camera.main != null ? Camera.main : Camera.current; }
	}

    public event Action OnDeactivation;

    void Awake()
    {
        // A second copy destroys its GameObject, but Unity defers Destroy, so the rest of Awake
        // still runs on that copy while Instance stays the first one.
        if (Instance != null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            GameObject.DontDestroyOnLoad(this.gameObject);
            Instance = this;
        }

        spriteRenderer = GetComponent<SpriteRenderer>();
        image = transform.GetChild(0).GetComponent<SpriteRenderer>();
        text = transform.GetChild(0).GetChild(0).GetComponent<TextMesh>();
        text.text = LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_Loading.ToString()) + "...";

        SetEnabled(false);
    }

    void Start()
    {
        
    }

    void LateUpdate()
    {
        if (!IsEnabled)
        {
            return;
        }

        if (mainCamera != null && isLandscape != mainCamera.aspect > 1f)
        {
            isLandscape = mainCamera.aspect > 1f;
        }

        UpdateScale();
        UpdatePosition();
    }

    public static void Activate()
    {
        WindowsManager.CloseWindow(false, true);
        Instance.SetEnabled(true);
        GlobalVar.backKeyPressHandler.isKeyActive = false;
    }

    public static void Deactivate()
    {
        Instance.SetEnabled(false);
        GlobalVar.backKeyPressHandler.isKeyActive = true;
    }

    private void SetEnabled(bool enabled)
    {
        spriteRenderer.enabled = enabled;
        image.gameObject.SetActive(enabled);
        IsEnabled = enabled;
        // Calls LateUpdate directly so scale and position apply in the same frame; when disabling,
        // it returns at once.
        LateUpdate();
        text.GetComponent<HorizontalVerticalPosition>().UpdateOrientation(isLandscape);

        if (!enabled && OnDeactivation != null)
        {
            OnDeactivation();
        }
    }

    private void UpdatePosition()
    {
        if (mainCamera == null)
        {
            return;
        }

        gameObject.layer = mainCamera.gameObject.layer;
        transform.position = mainCamera.transform.position + new Vector3(0, 0, 1f);

    }

    private void UpdateScale()
    {
        if (mainCamera == null)
        {
            return;
        }

        float sizeToHeightRatio = 5.9580426f;
        float sizeToLengthRatio = (3.89f * (1 / mainCamera.aspect) + 0.49f) / 0.715f;

        // Example: in portrait with aspect 0.5 and orthographic size 5, the ratio is
        // (3.89*2+0.49)/0.715 ≈ 11.57, so the scale is about 0.43.
        float scale = isLandscape ?
                        mainCamera.orthographicSize / sizeToHeightRatio:
                        scale = mainCamera.orthographicSize / sizeToLengthRatio;

        transform.localScale = new Vector3(scale, scale, 1f);
    }
}
