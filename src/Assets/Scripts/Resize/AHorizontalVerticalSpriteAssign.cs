using UnityEngine;

public abstract class AHorizontalVerticalSpriteAssign<T> : MonoBehaviour where T : Component {

    public Sprite Horizontal;
    public Sprite Vertical;

    protected T imageHolder;

    bool hasSavedSprite = false;
    Sprite savedSprite;

    void Awake() {
        imageHolder = GetComponent<T>();
        if (hasSavedSprite) {
            hasSavedSprite = false;
            assignSprite(savedSprite);
        }
    }

    public void UpdateOrientation(bool isLandscape) {
        assignSprite(isLandscape ? Horizontal : Vertical);
    }

    protected abstract void assignSprite(Sprite s);

    // the holder is not found yet (Awake has not run): the sprite is assigned in Awake
    protected void saveForLater(Sprite s) {
        savedSprite = s;
        hasSavedSprite = true;
    }
}
