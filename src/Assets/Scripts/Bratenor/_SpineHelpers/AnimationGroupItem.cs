/*
 * Plays group animation keys on one Spine skeleton by translating each key into this skeleton's
 * own animation name, looking in CustomAnimations first and then in Animations. On enable it finds
 * the nearest ancestor group, replays that group's last key and registers its custom keys with it.
 * A positive DelayTime hides the renderer and delays the play. It also holds queued keys until the
 * delayed play starts, then shows the renderer shortly after. Completion callbacks are attached
 * per play and run once, after a zero-second wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class AnimationGroupItem : MonoBehaviour 
{
    #region Layout

    public List<AnimationMapping> Animations;

    public List<AnimationMapping> CustomAnimations;

    public float DelayTime;

    #endregion

    #region Private Fields

    SkeletonAnimation skeletonAnimationLocal;

    AnimationGroup animationGroup;

    /// <summary>
    /// Resolved skeleton animation name, not the group key, of the last play or queue.
    /// ignoreIfAlreadySet compares against it.
    /// </summary>
    string lastPlayedAnimationName;

    /// <summary>
    /// Keys held while a delay applies, flushed in order right after the delayed play starts.
    /// </summary>
    List<QueuedAnimation> animationsToBeQueued = new List<QueuedAnimation>();

    #endregion

    #region Properties

    public SkeletonAnimation skeletonAnimation
    {
        get
        {
            if (skeletonAnimationLocal == null)
            {
                skeletonAnimationLocal = GetComponent<SkeletonAnimation>();
            }

            return skeletonAnimationLocal;
        }
    }

    public bool AutoInjectAnimationGroup = true;

    #endregion

    #region Init

    void Start()
	{
		if (DelayTime > 0)
		{
			GetComponent<Renderer>().enabled = false;
		}
	}

    /// <summary>
    /// With AutoInjectAnimationGroup off, or with a group already set (for example by
    /// InjectAnimationGroup), both the ancestor search and the catch-up play are skipped.
    /// </summary>
    void OnEnable()
    {
        if (AutoInjectAnimationGroup &&  animationGroup == null)
        {
            FindAnimationGroupInParent();

            Initialize();
        }
    }

    #endregion

    #region Public Methods

    #region Find Parent AnimationGroup

    /// <summary>
    /// The search starts at the parent and climbs to the root. With no group above, animationGroup
    /// ends up null.
    /// </summary>
    public void FindAnimationGroupInParent()
    {
        Transform parentTransform = transform;
        while (parentTransform.parent != null)
        {
            animationGroup = parentTransform.parent.GetComponent<AnimationGroup>();

            if (animationGroup != null)
            {
                break;
            }

            parentTransform = parentTransform.parent;
        }
    }

    #endregion

    #region InjectAnimationGroup

    public void InjectAnimationGroup(AnimationGroup animationGroup)
    {
        this.animationGroup = animationGroup;

        Initialize(false);
    }

    #endregion

    #region UpdateAnimationsMapping

    /// <summary>
    /// Keeps existing mappings, and their names, for keys still listed, adds a mapping for each new
    /// key, and removes mappings whose key is gone. Example: keys {idle, run} against {idle, jump}
    /// keep idle, add jump and drop run.
    /// </summary>
    public void UpdateAnimationsMapping(List<string> animations)
    {
        if (Animations == null)
        {
            return;
        }

        var animationToBeRemoved = Animations.Select(x => x.Key).ToList();

        foreach (string animation in animations)
        {
            if (animationToBeRemoved.Contains(animation))
            {
                animationToBeRemoved.Remove(animation);
            }
            else 
            {
                Animations.Add(new AnimationMapping(animation));
            }
        }

        foreach (string deletedAnimationKey in animationToBeRemoved)
        {
            var animationToBeRemoved2 = Animations.Find(x => x.Key == deletedAnimationKey);

            Animations.Remove(animationToBeRemoved2);
        }
    }

	#endregion

	#region PlayAnimation

	public void PlayAnimation(string key, bool loop, bool ignoreDelay, bool setInitialPosition, Spine.AnimationState.StartEndDelegate callback = null, bool ignoreIfAlreadySet = false)
	{
		if (DelayTime > 0.0f && !ignoreDelay) 
		{
			GetComponent<Renderer>().enabled = false;
		}

		if (ignoreDelay || DelayTime == 0.0f) 
		{
			PlayAnimationImidiately(key, loop, setInitialPosition, callback, ignoreIfAlreadySet);

			return;
		}

		StartCoroutine (PlayDelayedAnimation(key, loop, ignoreDelay, setInitialPosition, callback, ignoreIfAlreadySet));
	}

	#endregion

	#region QueueAnimation

	public void QueueAnimation(string key, bool loop, bool force = false)
	{
		// With a positive DelayTime, every unforced queue is held until PlayDelayedAnimation
		// flushes it with force set. If no delayed play is running, held keys wait for the next
		// one.
		if (DelayTime > 0.0f && !force)
		{
				animationsToBeQueued.Add(new QueuedAnimation(key, loop));
			return;
		}

		bool isCustomAnimation;

		string animationName = GetAnimationName(key, out isCustomAnimation);
		if (string.IsNullOrEmpty(animationName))
		{
			return;
		}

		lastPlayedAnimationName = animationName;

		skeletonAnimation.state.AddAnimation(0, animationName, loop, 0);
	}

	#endregion

	#endregion

	#region Private Methods

	void Initialize(bool playLastAnimation = true)
    {
		if (animationGroup != null)
		{
            if (playLastAnimation)
            {
                PlayLastAnimation();
            }

			// The CustomAnimations keys are registered so the group routes those keys only to the
			// items that declare them.
			animationGroup.RegisterAnimationGroupItem(this, CustomAnimations.Select(x => x.Key).ToList());
		}
    }

	#region PlayAnimation

	/// <summary>
	/// This Coroutine is required in order to delay the animations in case of multiple characters. So, we need to hide 
	/// the renderer of these objects before hand and enable it once the animation delay is done.
	/// </summary>
	IEnumerator PlayDelayedAnimation(string key, bool loop, bool ignoreDelay, bool setInitialPosition, Spine.AnimationState.StartEndDelegate callback = null, bool ignoreIfAlreadySet = false)
	{
		yield return new WaitForSeconds(ignoreDelay ? 0.0f : DelayTime);

		PlayAnimationImidiately(key, loop, setInitialPosition, callback, ignoreIfAlreadySet);

		foreach (QueuedAnimation queuedAnimation in animationsToBeQueued)
		{
			QueueAnimation(queuedAnimation.Key, queuedAnimation.Loop, true);
		}
		animationsToBeQueued.Clear();

		yield return new WaitForSeconds(0.05f);

		GetComponent<Renderer>().enabled = true;
	}

	void PlayAnimationImidiately(string key, bool loop, bool setInitialPosition, Spine.AnimationState.StartEndDelegate callback = null, bool ignoreIfAlreadySet = false)
    {
		if (skeletonAnimation.state == null)
		{
			return;
		}

		bool isCustomAnimation;

		string animationName = GetAnimationName(key, out isCustomAnimation);
		if (!string.IsNullOrEmpty(animationName))
		{
			if (ignoreIfAlreadySet && lastPlayedAnimationName != null && lastPlayedAnimationName.Equals(animationName))
			{
				return;
			}

            if (setInitialPosition)
            {
                // Clearing the tracks and restoring the setup pose makes the new animation start
                // from the rest pose rather than from the current one.
                skeletonAnimation.state.ClearTracks();
                skeletonAnimation.skeleton.SetToSetupPose();
            }

			lastPlayedAnimationName = animationName;

			new PlayedAnimation(StartCoroutine, skeletonAnimation, animationName, loop, callback);

			// After a one-shot custom animation, the group's looping key is queued behind it with
			// force, so this item returns to the shared loop once the one-shot ends.
			if (isCustomAnimation && !loop && animationGroup.LastPlayedLoop)
			{
				QueueAnimation(animationGroup.LastPlayed, true, true);
			}
        }
    }

	class QueuedAnimation
	{
		public string Key;

		public bool Loop;

		public QueuedAnimation(string key, bool loop)
		{
			Key = key;
			Loop = loop;
		}
	}

	#endregion

	#region GetAnimationName

	/// <summary>
	/// Custom mappings win over regular ones for the same key. An unknown key yields an empty
	/// string, which callers treat as nothing to play.
	/// </summary>
	string GetAnimationName(string key, out bool isCustomAnimation)
	{
		AnimationMapping animation = CustomAnimations.Find(x => x.Key == key);
		if (animation == null)
		{
			isCustomAnimation = false;

			animation = Animations.Find (x => x.Key == key);
            }
		else
		{
			isCustomAnimation = true;
		}

		if (animation == null)
		{
				return string.Empty;
            }

		return animation.Name;
	}

	#endregion

	void PlayLastAnimation()
    {
		// Plays with no delay and from the setup pose, so a newly enabled item catches up with the
		// group's last key at once.
		PlayAnimation(animationGroup.LastPlayed, animationGroup.LastPlayedLoop, true, true);
    }

	#endregion

	private class PlayedAnimation {

		/// <summary>
		/// PlayedAnimation is not a MonoBehaviour, so it runs its wait through the owning
		/// component's StartCoroutine, which is passed in here.
		/// </summary>
		public delegate Coroutine StartCoroutineDelegate (IEnumerator enumerator);

		StartCoroutineDelegate startCoroutine;
		SkeletonAnimation skeletonAnimation;
		string animationName;
		bool loop;
		Spine.AnimationState.StartEndDelegate callback;

		public PlayedAnimation(StartCoroutineDelegate startCoroutine, SkeletonAnimation skeletonAnimation, string animationName, 
			bool loop, Spine.AnimationState.StartEndDelegate callback, bool autoplay = true) {
			this.startCoroutine = startCoroutine;
			this.skeletonAnimation = skeletonAnimation;
			this.animationName = animationName;
			this.loop = loop;
			this.callback = callback;

			if (autoplay) {
				Play();
			}
		}

		public void Play() {
			skeletonAnimation.state.SetAnimation(0, animationName, loop);
			if (callback != null)
			{
				skeletonAnimation.state.End += EndCallback;
			}
		}

		/// <summary>
		/// Unsubscribes first so the callback fires once, for the first End raised on this state
		/// after Play. The callback then waits zero seconds so it runs outside Spine's event
		/// dispatch.
		/// </summary>
		void EndCallback(Spine.AnimationState state, int trackIndex)
		{
			state.End -= EndCallback;

			startCoroutine(EndCallbackCoroutine(state, trackIndex));
		}

		IEnumerator EndCallbackCoroutine(Spine.AnimationState state, int trackIndex)
		{
			yield return new WaitForSeconds(0);
			callback (state, trackIndex);
		}
	}
}
