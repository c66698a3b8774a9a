using UnityEngine;

// Content of the store window (WindowType.Store); calledFrom tells which screen opened it.
public class StoreController : MonoBehaviour
{
    public enum CalledFromLocations
    {
        none,
        purchaseCharmWindow
    }

    public class SpecialOffer
    {
        // Values are the special pack IDs kept on the server (0 is no pack).
        public enum Type
        {
            None,
            StarterPack1,
            StarterPack2,
            StarterPack3
        }
    }

    public static StoreController instance;

    public CalledFromLocations calledFrom;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }
}
