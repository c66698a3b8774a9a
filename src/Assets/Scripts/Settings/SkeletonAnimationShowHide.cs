/*
 * Turns the attached SkeletonAnimation's valid flag on while any camera sees this renderer, and
 * off otherwise.
 */
using UnityEngine;

public class SkeletonAnimationShowHide : MonoBehaviour
{
	void OnBecameVisible()
	{
		GetComponent<SkeletonAnimation>().valid = true;
	}

	void OnBecameInvisible()
	{
		GetComponent<SkeletonAnimation>().valid = false;
	}
}
