/*
 * Moves this object onto a given transform's position every frame while following is switched on.
 */
using UnityEngine;
using System.Collections;

public class GlowBehind : MonoBehaviour 
{
	private Transform	boosterToFollow;
	private bool follow;

	public void setTransform(Transform t){ boosterToFollow = t;}
	/// <summary>
	/// setTransform must run first, because the loop reads the target's position at once.
	/// </summary>
	public void setEnable(bool follow)
	{
		this.follow = follow;
		if(follow)
			StartCoroutine(followBooster());
	}

	IEnumerator followBooster()
	{
		while(follow)
		{	
			gameObject.transform.position = boosterToFollow.position;
			yield return new WaitForEndOfFrame();
		}
		yield return null;
	}


}
