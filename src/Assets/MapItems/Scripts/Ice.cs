/*
 * Plays ice animations on the Spine skeleton found on this object or a parent, and destroys this
 * object when a completion event arrives whose state text equals the animation that
 * popIceAnimation plays.
 */
using UnityEngine;
using Spine;

public class Ice : MonoBehaviour {

	private SkeletonAnimation animationSkelet;

	public string iceAnimation
	{
		get { return animationSkelet.AnimationName; }
		set {

			animationSkelet.Reset();
			// Plays on track 0 without looping, so Complete fires once when the clip ends.
			animationSkelet.state.SetAnimation(0, value, false);
			// Reset builds a fresh animation state, so the completion handler is attached again
			// here.
			animationSkelet.state.Complete += new Spine.AnimationState.CompleteDelegate(checkIfIceCrashIsFinishedAndDestroy);
		}
	}

	public string iceSkin
	{
		get { return animationSkelet.initialSkinName; }
		set {

			animationSkelet.initialSkinName = value;
			animationSkelet.Reset();
			animationSkelet.state.Complete += new Spine.AnimationState.CompleteDelegate(checkIfIceCrashIsFinishedAndDestroy);
		}
	}

	public void idleIceLayerAnimation()
	{
		iceAnimation = GlobalVar.ICE_ANIMATIONS[0];
	}
	
	public void popIceAnimation(byte layers)
	{
		iceAnimation = GlobalVar.ICE_ANIMATIONS[2];
	}


	// Use this for initialization
	void Awake () 
	{
		animationSkelet = GetComponentInParent<SkeletonAnimation>();
		animationSkelet.state.Complete += new Spine.AnimationState.CompleteDelegate(checkIfIceCrashIsFinishedAndDestroy);
	}

	void Start()
	{

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void checkIfIceCrashIsFinishedAndDestroy(Spine.AnimationState state, int trackIndex, int loop)
	{ 
		// Index 2 is the entry that popIceAnimation plays.
		if(state.ToString() == GlobalVar.ICE_ANIMATIONS[2])
			Destroy(gameObject);
	}
}
