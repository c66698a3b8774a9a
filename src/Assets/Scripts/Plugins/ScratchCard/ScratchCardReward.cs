/*
 * Tracks which named child colliders of a reward have been scratched, and tells the parent
 * ScratchCardController the reward's id once all are hit. Each hit sets one flag; enabling the
 * object or an auto-reset clears the flags and turns the child colliders back on.
 */
using UnityEngine;

public class ScratchCardReward : MonoBehaviour {

    public bool[] keyParts;
    private int idVal;
    public int id {
        get {
            return idVal;
        }
        set {
            idVal = value;
        }
    }

	private void OnEnable()
	{
		enableColliders();
		resetKeyParts();
	}
	
	private void Start()
    {
        // One flag per child, but applyScratch writes only indices 0 to 4, so with more than five
        // children the reward never counts as visible.
        keyParts = new bool[transform.childCount];
        GetComponentInParent<ScratchCardController>().subscribeToAutoResetEvent(resetKeyParts);
    }

    public void applyScratch(string name)
    {
        // Any other collider name leaves the flags unchanged, though visibility is still checked.
        switch (name)
        {
            case "center":
                keyParts[0] = true;
                break;
            case "botright":
                keyParts[1] = true;
                break;
            case "botleft":
                keyParts[2] = true;
                break;
            case "topleft":
                keyParts[3] = true;
                break;
            case "topright":
                keyParts[4] = true;
                break;
        }

        if (isRewardVisible())
        {
            GetComponentInParent<ScratchCardController>().allRewardsVisibleCheck(id);
        }
    }

    public bool isRewardVisible()
    {
        // Starts true, so an empty array counts as visible.
        bool isVisible = true;

        foreach (bool keyPart in keyParts)
        {
            isVisible &= keyPart;
        }

        return isVisible;
    }

    private void enableColliders()
    {
        foreach (Transform child in transform)
        {
            child.GetComponent<BoxCollider2D>().enabled = true;
        }
    }

    private void resetKeyParts()
    {
        for (int i = 0; i < keyParts.Length; i++)
        {
            keyParts[i] = false;
        }
        // Colliders come back on here because ScratchingCollider disables each one it hits.
        enableColliders();
    }

}
