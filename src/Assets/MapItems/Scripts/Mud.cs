/*
 * Drives a Spine mud overlay. Callers pick a skin and an idle animation from a layer count, then
 * later play the pop animation, and the completion handler destroys the object once that pop
 * animation finishes. Awake looks up the skeleton, so the properties and methods need it to have
 * run first.
 */
using System;
using Spine;
using UnityEngine;
using Object = System.Object;

public class Mud : MonoBehaviour
{
    private SkeletonAnimation animationSkelet;

    public string mudAnimation
    {
        get { return animationSkelet.AnimationName; }
        // Plays the named animation once on track 0, replacing whatever that track held.
        set { animationSkelet.state.SetAnimation(0, value, false); }
    }

    public string mudSkin
    {
        get { return animationSkelet.initialSkinName; }
        set
        {
            animationSkelet.initialSkinName = value;
            // The completion and percent handlers are attached again after Reset.
            animationSkelet.Reset();
            animationSkelet.state.Complete +=
                new Spine.AnimationState.CompleteDelegate(checkIfMudCrashIsFinishedAndDestroy);
            animationSkelet.state.PercentCompleted += new Spine.AnimationState.PercentCompletedDelegate(checkPercent);
        }
    }

    public void idleMudLayerAnimation( byte layers)
    {
        // A count of 4 uses the first skin and 8 uses the second, both with the idle animation;
        // any other count changes nothing.
        switch (layers)
        {
            case 4: mudSkin = GlobalVar.MUD_SKINS[0];
                mudAnimation = GlobalVar.MUD_ANIMATIONS[0];
                break;
            case 8: mudSkin = GlobalVar.MUD_SKINS[1];
                mudAnimation = GlobalVar.MUD_ANIMATIONS[0];
                break;
        }
    }

    public void popMudLayerAnimation( byte layers)
    {
        // Only 4 and 8 play the non-looping pop animation; other counts do nothing.
        switch (layers)
        {
            case 4: animationSkelet.state.SetAnimation(0,GlobalVar.MUD_ANIMATIONS[1], false);
                break;
            case 8: animationSkelet.state.SetAnimation(0,GlobalVar.MUD_ANIMATIONS[1], false);
                break;
        }
    }
    
    void Awake()
    {
        animationSkelet = transform.GetComponentInParent<SkeletonAnimation>();
        animationSkelet.state.Complete += new Spine.AnimationState.CompleteDelegate(checkIfMudCrashIsFinishedAndDestroy);
        animationSkelet.state.PercentCompleted += new Spine.AnimationState.PercentCompletedDelegate(checkPercent);
    }

    void Start()
    {
    }

    private void checkIfMudCrashIsFinishedAndDestroy(Spine.AnimationState state, int trackIndex, int loop)
    {
        // Destroys the object only when the state's string form equals the pop animation name.
        if (state.ToString() == GlobalVar.MUD_ANIMATIONS[1])
        {
            Destroy(gameObject);
        }
    }

    private void checkPercent(Spine.AnimationState state, int trackIndex)
    {
        Debug.Log(state.ToString());
    }

}
