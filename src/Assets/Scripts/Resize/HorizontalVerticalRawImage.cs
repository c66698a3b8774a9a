/*
 * Shows the orientation sprite on a RawImage by assigning the sprite's texture; a
 * NullReferenceException hands the sprite to saveForLater.
 */
using UnityEngine;
using UnityEngine.UI;

public class HorizontalVerticalRawImage : AHorizontalVerticalSpriteAssign<RawImage> {

    protected override void assignSprite(Sprite s) {
        try {
            imageHolder.texture = s.texture;
        } catch(System.NullReferenceException) {
            saveForLater(s);
        }
    }
}
