/*
 * Coordinates Spine playback across the AnimationGroupItems found below this object, so one call
 * plays or queues a key on the active ones. Items are collected by a lazy scan of descendants that
 * stops at nested groups. Items with custom keys register themselves, so those keys reach only
 * them. Keys that are not custom are remembered in LastPlayed and LastPlayedLoop, which items read
 * to catch up or to resume. While not playing, Update pushes the Animations key list into each
 * scanned item's mapping.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

[ExecuteInEditMode]
public class AnimationGroup : MonoBehaviour 
{
	/// <summary>
	/// Key of the last non-custom animation played or queued. Items that find this group on enable
	/// replay it, and a one-shot custom animation queues it again when it was looping.
	/// </summary>
	public string LastPlayed { get; set; }

	public bool LastPlayedLoop { get; set; }

	public List<string> Animations;

	/// <summary>
	/// Maps a custom key to the items registered for it. A key found here is sent only to those
	/// items instead of the whole group.
	/// </summary>
	Dictionary<string, List<AnimationGroupItem>> customAnimations = new Dictionary<string, List<AnimationGroupItem>>();

	List<AnimationGroupItem> animationGroupItemsLocal;
	/// <summary>
	/// Built by a scan on first access, then kept current by the register and unregister calls
	/// rather than by rescanning.
	/// </summary>
	List<AnimationGroupItem> animationGroupItems 
	{
		get
		{
			if (animationGroupItemsLocal == null)
			{
				animationGroupItemsLocal = GetAnimationGroupItems(transform);
			}

			return animationGroupItemsLocal;
		}
	}

    private void Update()
    {
        if (!Application.isPlaying)
        {
            UpdateAnimationGroupItems();
        }
    }

	public void PlayAnimation(string animationName, bool loop = false, bool ignoreDelay = false, bool setInitialPosition = false, Spine.AnimationState.StartEndDelegate callback = null, 
		List<string> callbackObjectsNames = null, bool ignoreIfAlreadySet = false)
    {
        StartCoroutine(PlayAnimationCoroutine(animationName, loop, ignoreDelay, setInitialPosition, callback, callbackObjectsNames, ignoreIfAlreadySet));
    }

	public void QueueAnimation(string animationName, bool loop)
	{
		if (animationGroupItems == null)
		{
			return;
		}

		bool isCustom = true;
		List<AnimationGroupItem> animationGroupItemsLocal;
		if (!customAnimations.TryGetValue(animationName, out animationGroupItemsLocal))
		{
			isCustom = false;

			animationGroupItemsLocal = animationGroupItems;				
		}
			
		animationGroupItemsLocal.RemoveAll(x => x == null);

		foreach (AnimationGroupItem item in animationGroupItemsLocal)
		{
			if (!item.gameObject.activeInHierarchy)
			{
				continue;
			}

			item.QueueAnimation(animationName, loop);
		}

		if (!isCustom)
		{
			LastPlayed = animationName;

			LastPlayedLoop = loop;
		}
	}

	/// <summary>
	/// Adds the item under each of its custom keys without duplicates. The cached list only gets it
	/// if it is already built, because a later scan would find descendants anyway.
	/// </summary>
	public void RegisterAnimationGroupItem(AnimationGroupItem animationGroupItem, List<string> animations)
	{
		foreach (string animation in animations)
		{
			List<AnimationGroupItem> animationGroupItems;
			if (!customAnimations.TryGetValue(animation, out animationGroupItems))
			{
				animationGroupItems = new List<AnimationGroupItem>();
				customAnimations[animation] = animationGroupItems;
			}

			if (!animationGroupItems.Contains(animationGroupItem))
			{
				animationGroupItems.Add(animationGroupItem);
			}
		}			

		if (animationGroupItemsLocal != null && !animationGroupItemsLocal.Contains(animationGroupItem))
		{
			animationGroupItemsLocal.Add(animationGroupItem);
		}
	}

	public void UnregisterAnimationGroupItem(AnimationGroupItem animationGroupItem)
	{
		List<string> keysToDelete = new List<string>();

		// Keys are collected and removed after the loop, because removing entries while
		// enumerating a Dictionary throws.
		foreach (string animationKey in customAnimations.Keys)
		{
			List<AnimationGroupItem> animationItems = customAnimations[animationKey];

			if (animationItems == null)
			{
				keysToDelete.Add(animationKey);

				continue;
			}

			animationItems.Remove(animationGroupItem);

			if (animationItems.Count == 0)
			{
				keysToDelete.Add(animationKey);
			}
		}

		foreach (string keyToDelete in keysToDelete)
		{
			customAnimations.Remove(keyToDelete);
		}

		if (animationGroupItemsLocal != null)
		{
			animationGroupItemsLocal.Remove(animationGroupItem);
		}
	}

    IEnumerator PlayAnimationCoroutine(string animationName, bool loop, bool ignoreDelay, bool setInitialPosition, Spine.AnimationState.StartEndDelegate callback = null, 
		List<string> callbackObjectsNames = null, bool ignoreIfAlreadySet = false)
    {
        if (animationGroupItems == null)
        {
            yield return null;
        }

        // The coroutine body runs synchronously inside StartCoroutine, so the stack still holds
        // PlayAnimation's callers. A SkeletonAnimation frame means the call came from Spine code,
        // so the play waits instead of changing the state during that call.
        var stackTrace = new System.Diagnostics.StackTrace();
        System.Diagnostics.StackFrame[] stackFrames = stackTrace.GetFrames();

        bool calledFromCalback = false;

        foreach (var stackFrame in stackFrames)
        {
			if (stackFrame.GetMethod().DeclaringType == typeof(SkeletonAnimation))
            {
                calledFromCalback = true;
                break;
            }
        }

        if (calledFromCalback)
        {
            yield return new WaitForSeconds(0);
        }

		bool isCustom = true;
		List<AnimationGroupItem> animationGroupItemsLocal;
		if (!customAnimations.TryGetValue(animationName, out animationGroupItemsLocal))
		{
			isCustom = false;

			animationGroupItemsLocal = animationGroupItems;				
		}

		// Destroyed items compare equal to null under Unity's overloaded operator, so this drops
		// them before iterating.
		animationGroupItemsLocal.RemoveAll(x => x == null);

		foreach (AnimationGroupItem item in animationGroupItemsLocal)
		{
			if (!item.gameObject.activeInHierarchy)
			{
				continue;
			}

			Spine.AnimationState.StartEndDelegate callbackLocal = callback;
			// Example: with names {"Hero"}, an item named Hero plays with the callback, while one
			// named Enemy plays the same key with none.
			if (callbackObjectsNames != null && !callbackObjectsNames.Contains(item.gameObject.name))
			{
				callbackLocal = null;
			}

			item.PlayAnimation(animationName, loop, ignoreDelay, setInitialPosition, callbackLocal, ignoreIfAlreadySet);
		}

		if (!isCustom)
		{
			LastPlayed = animationName;

			LastPlayedLoop = loop;
		}			
    }

    private void UpdateAnimationGroupItems()
    {
        var items = GetAnimationGroupItems(transform);

        items.ForEach(x => x.UpdateAnimationsMapping(Animations));
    }

    List<AnimationGroupItem> GetAnimationGroupItems(Transform parent, bool firstCall = true)
    {
        var result = new List<AnimationGroupItem>();

        // Descendants of a nested AnimationGroup belong to that group, so recursion stops there.
        // The nested group's own item, if it has one, is still added by its parent's loop.
        if (firstCall || parent.GetComponent<AnimationGroup>() == null)
        {
            foreach (Transform child in parent)
            {
                var item = child.GetComponent<AnimationGroupItem>();
                if (item != null)
                {
                    result.Add(item);
                }
                    
                result.AddRange(GetAnimationGroupItems(child, false));
            }
        }

        return result;
    }
}
