/*
 * Looks up the current language's texture by the enum key's name and turns it into a sprite
 * pivoted at its centre. The sprite goes to a SpriteRenderer, either the assigned one or one found
 * on this object. A UI Image gets it only when that renderer path fails, because every successful
 * renderer assignment returns early.
 */
using UnityEngine;
using UnityEngine.UI;

public class InitializeLocalizedSprite : MonoBehaviour
{

	public SpriteRenderer spriteToInitialize;
	public Image imageToInitialize;
	public TextureKeys textureKey;
	public int pixelsPerUnit = 100;

	void Awake()
	{
		Texture sprite = LocalisationController.getTextureForCurrentLanguage(textureKey.ToString());

        // If no SpriteRenderer is on the object, the assignment throws, the catch logs, and
        // control falls through to the Image path.
        if (spriteToInitialize == null)
        {
            try
            {
                spriteToInitialize = gameObject.GetComponent<SpriteRenderer>();
                spriteToInitialize.sprite = Sprite.Create((Texture2D)sprite, new Rect(0, 0, sprite.width, sprite.height), new Vector2(0.5f, 0.5f), pixelsPerUnit);
                return;
            }
            catch
            {
                Debug.Log("No SpriteRenderer available");
            }
        }
        else
        {
            spriteToInitialize.sprite = Sprite.Create((Texture2D)sprite, new Rect(0, 0, sprite.width, sprite.height), new Vector2(0.5f, 0.5f), pixelsPerUnit);
            return;
        }

		if (imageToInitialize == null)
        {
            try
            {
                imageToInitialize = gameObject.GetComponent<Image>();
                // The pixelsPerUnit field is not passed here, so it only affects the
                // SpriteRenderer path.
                imageToInitialize.sprite = Sprite.Create((Texture2D)sprite, new Rect(0, 0, sprite.width, sprite.height), new Vector2(0.5f, 0.5f));

            }
            catch
            {
                Debug.Log("No Image component available");
            }

        }
        else
        {
            imageToInitialize.sprite = Sprite.Create((Texture2D)sprite, new Rect(0, 0, sprite.width, sprite.height), new Vector2(0.5f, 0.5f));
        }
	}
}
