/*
 * Map part that builds a bare object holding a SpriteRenderer. The sprite is loaded from Resources
 * and drawn at the set sorting order.
 */
using UnityEngine;

public class LazyMapSprite : LazyMapPart
{
    public string SpriteReference;
    public int OrderInLayer;

    protected override GameObject CreateGameObject()
    {
        var go = new GameObject();
        var sprite = go.AddComponent<SpriteRenderer>();
        sprite.sprite  = Resources.Load<Sprite>(this.SpriteReference);
        sprite.sortingOrder = this.OrderInLayer;
        return go;
    }

    public override void unloadResources()
    {
        // Releases the sprite asset of the first SpriteRenderer found under this part.
        Resources.UnloadAsset(this.GetComponentInChildren<SpriteRenderer>().sprite);
    }
}
