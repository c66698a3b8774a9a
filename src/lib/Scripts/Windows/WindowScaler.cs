/*
 * Keeps the attached CanvasScaler's reference resolution equal to the screen size, checking every
 * frame and rewriting it only when width or height changed.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowScaler : MonoBehaviour
{
    private Camera mainCamera;
    private CanvasScaler canvasScaler;

    /// <summary>
    /// These start at zero, so the first Update applies the real screen size.
    /// </summary>
    private float screenWidth;
    private float screenHeight;

    void Start()
    {
        mainCamera = Camera.main;
        canvasScaler = GetComponent<CanvasScaler>();
    }

    void Update()
    {
        float aspectRatio = mainCamera.aspect;

        if (!GlobalVar.areFloatsEqual(screenWidth, Screen.width) ||
            !GlobalVar.areFloatsEqual(screenHeight, Screen.height))
        {
            UpdateWindowOrientation();
        }
    }

    private void UpdateWindowOrientation()
    {
        screenWidth = Screen.width;
        screenHeight = Screen.height;

        canvasScaler.referenceResolution = new Vector2(screenWidth, screenHeight);
    }
}
