/*
 * Every frame, shows the horizontal pair of card-info objects when the current camera is at least
 * as wide as it is tall, and the portrait pair otherwise.
 */
using UnityEngine;

public class RepositionCardInfos : MonoBehaviour {

    public Transform twitchyHorizontal;
    public Transform swineyHorizontal;
    public Transform twitchyPortrait;
    public Transform swineyPortrait;
    
	void Update () {
        // Camera.current can be null outside rendering, so the frame is skipped and the active
        // pair stays unchanged.
        if (ReferenceEquals(null, Camera.current))
            return;
        
        float screenRatio = Camera.current.aspect;

        // An aspect of exactly 1 counts as horizontal.
        if (screenRatio >= 1f)
        {
            swineyHorizontal.gameObject.SetActive(true);
            twitchyHorizontal.gameObject.SetActive(true);
            swineyPortrait.gameObject.SetActive(false);
            twitchyPortrait.gameObject.SetActive(false);
        }
        else
        {
            swineyPortrait.gameObject.SetActive(true);
            twitchyPortrait.gameObject.SetActive(true);
            swineyHorizontal.gameObject.SetActive(false);
            twitchyHorizontal.gameObject.SetActive(false);
        }
    }
}
