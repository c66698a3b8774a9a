/*
 * Fits the spin-the-wheel camera and layout to the screen orientation. Start and Update pass the
 * isPortrait flag and both initializers to GlobalVar.checkOrientation, with the last argument true
 * only from Start. Each initializer sets the orthographic size from the camera aspect and then
 * calls a reposition method. That method records the new orientation in isPortrait and swaps
 * between the landscape and portrait content.
 */
using UnityEngine;

public class SpinTheWheelCameraController : MonoBehaviour {

    private const float PORTRAIT_K_COEFFICIENT = 3f;
    private const float PORTRAIT_N_COEFFICIENT = 0f;

    private const float ASPECT_DEPENDABLE_POSITION_PORTRAIT_K = 2.25f;
    private const float ASPECT_DEPENDABLE_POSITION_PORTRAIT_N = -4f;

    private const float SUPER_SPIN_POSITION_PORTRAIT_K = 0.4725f;
    private const float SUPER_SPIN_POSITION_PORTRAIT_N = -0.76f;

    public GameObject superSpinMovableObjectPortrait;
    public GameObject aspectDepandableObjects;
    public GameObject presentsPortrait;
    public GameObject landscapeContent;
    public GameObject portraitContent;
    public GameObject wheelAndNonRotatingStuff;
    public GameObject counter;

    private float aspectRatio;
    private bool isPortrait;
    private Camera cameraForSpin;

    private readonly Vector3 wheelLocalPositionLandscape = new Vector3(0.67f, -0.05f, 0);
    private readonly Vector3 wheelLocalScaleLandscape = new Vector3(0.9f, 0.9f, 1.0f);

    private readonly Vector3 counterLocalPositionLandscape = new Vector3(-3.94f, -0.5f, 0);

    void Start()
    {
        cameraForSpin = gameObject.GetComponent<Camera>();
        GlobalVar.checkOrientation(isPortrait, initializeLandscape, initializePortrait, true);
    }

    void Update()
    {
        GlobalVar.checkOrientation(isPortrait, initializeLandscape, initializePortrait, false);
    }

    public void initializeLandscape()
    {
        aspectRatio = cameraForSpin.aspect;
        // A half-height of 3 units makes the landscape view 6 units tall.
        cameraForSpin.orthographicSize = 3;
        repositionMovableObjectsToLandscape();
    }

    public void initializePortrait()
    {
        // aspectRatio ends as long side over short side and never falls below 1: an aspect of
        // 0.5625 (1080x1920) gives 1.778, and a camera still wider than tall gets its aspect back
        // unchanged.
        aspectRatio = 1f / cameraForSpin.aspect;
        if (aspectRatio < 1.0f)
        {
            aspectRatio = 1f / aspectRatio;
        }

        // Keeps the visible width at 6 units, since half-width = 3 * (1 / aspect) * aspect = 3;
        // for a ratio of 1.778 the size is 5.33.
        cameraForSpin.orthographicSize = 3 * aspectRatio;

        // Presents show only on tall screens: 16:9 (1.778) shows them, 4:3 (1.333) hides them.
        if (aspectRatio < 1.6f)
        {
            presentsPortrait.SetActive(false);
        }
        else
        {
            presentsPortrait.SetActive(true);
        }

        repositionMovableObjectsToPortrait();
    }

    public void repositionMovableObjectsToLandscape()
    {
        isPortrait = false;
        landscapeContent.SetActive(true);
        portraitContent.SetActive(false);

        // Landscape ignores the aspect and puts the aspect-dependent group back at its local
        // origin.
        aspectDepandableObjects.transform.localPosition = Vector3.zero;
        wheelAndNonRotatingStuff.transform.localPosition = wheelLocalPositionLandscape;
        wheelAndNonRotatingStuff.transform.localScale = wheelLocalScaleLandscape;
        counter.transform.localPosition = counterLocalPositionLandscape;
    }

    public void repositionMovableObjectsToPortrait()
    {
        isPortrait = true;
        landscapeContent.SetActive(false);
        portraitContent.SetActive(true);

        var oldPos = aspectDepandableObjects.transform.localPosition;
         // Only y follows the aspect, as y = 2.25 * ratio - 4: a ratio of 1.778 gives 0.0 and
         // 1.333 gives -1.0, while x and z are kept.
         aspectDepandableObjects.transform.localPosition = new Vector3(
            oldPos.x,
            ASPECT_DEPENDABLE_POSITION_PORTRAIT_K * aspectRatio + ASPECT_DEPENDABLE_POSITION_PORTRAIT_N,
            oldPos.z);

        // Portrait puts the wheel and counter at the origin with unit scale, undoing the landscape
        // offset and 0.9 scale.
        wheelAndNonRotatingStuff.transform.localPosition = Vector3.zero;
        wheelAndNonRotatingStuff.transform.localScale = Vector3.one;
        counter.transform.localPosition = Vector3.zero;
    }
}
