/*
 * Keeps a CanvasScaler matched to the camera's orientation: for portrait, with aspect below 1, it
 * swaps the 2133 by 1200 reference to 1200 by 2133 and matches width; otherwise it keeps 2133 by
 * 1200 and matches height. Awake applies it once and LateUpdate reapplies it every frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TOT
{
    public class HUDScaler : MonoBehaviour
    {
        public Camera totCamera;
        private CanvasScaler scaler;
        private Vector2 referenceResolution = new Vector2(2133, 1200);

        void Awake()
        {
            scaler = this.GetComponent<CanvasScaler>();
            initiializeScale();
        }

        void LateUpdate()
        {
            processScale();
        }

        private void processScale()
        {
            float aspectRatio = totCamera.aspect;
            // A 1080 by 1920 view has aspect 0.5625, so the reference becomes 1200 by 2133 and
            // width is matched.
            if (aspectRatio < 1)
            {
                scaler.matchWidthOrHeight = 0;
                scaler.referenceResolution = new Vector2(referenceResolution.y, referenceResolution.x);
            }
            else
            {
                scaler.matchWidthOrHeight = 1;
                scaler.referenceResolution = new Vector2(referenceResolution.x, referenceResolution.y);

            }
        }

        private void initiializeScale()
        {
            float aspectRatio = totCamera.aspect;
            if (aspectRatio < 1)
            {
                scaler.matchWidthOrHeight = 0;
                scaler.referenceResolution = new Vector2(referenceResolution.y, referenceResolution.x);
            }
            else
            {
                scaler.matchWidthOrHeight = 1;
                scaler.referenceResolution = new Vector2(referenceResolution.x, referenceResolution.y);

            }
        }
    }
}
