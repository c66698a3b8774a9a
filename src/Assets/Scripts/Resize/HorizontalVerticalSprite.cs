/*
 * Shows the orientation sprite on a SpriteRenderer; a NullReferenceException during assignment
 * passes the sprite to saveForLater.
 */
using UnityEngine;
using UnityEngine.UI;

public class HorizontalVerticalSprite : AHorizontalVerticalSpriteAssign<SpriteRenderer> {

    protected override void assignSprite(Sprite s) {
        try {
            imageHolder.sprite = s;
        } catch(System.NullReferenceException) {
            saveForLater(s);
        }
    }
}
