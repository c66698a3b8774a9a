using UnityEngine;

namespace RandomImageAssignerTool {
    /// <summary>
    /// This script will allow to dynamically set up a series of images that can be applied
    /// to a SpriteRenderer, Image or RawImage element.
    /// </summary>
    [ExecuteInEditMode]
    public class RandomImageSet : MonoBehaviour {
        private void Start() {
            //compatibility with SpriteRenderer
            if (GetComponent<SpriteRenderer>() != null)
            {
                gameObject.AddComponent<SpriteRendererAssigner>();
            }
            else if (GetComponent<UnityEngine.UI.Image>() != null)
            {
                gameObject.AddComponent<ImageAssigner>();
            }
            else if (GetComponent<UnityEngine.UI.RawImage>() != null)
            {
                gameObject.AddComponent<RawImageAssigner>();
            }

            //always destroy the original script
            DestroyImmediate(this);
        }
        
    }
}
