/*
 * Slides the bullet in local space from its origin to its destination each frame and reports its
 * grid coordinates on arrival.
 */
using UnityEngine;
using System;

public class AnimateBonusCloverBullet : MonoBehaviour {

	public event Action<int, int> onDestinationReached;

	public Vector3 destination;
	public Vector3 originatePosition;
	public bool destinationReached = true;
	public int xCoord;
	public int yCoord;

	public float swapRate;
	public float startTime;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (!destinationReached) {
			moveBullet(destination, originatePosition);
			if (transform.localPosition == destination) {
				onDestinationReached(xCoord, yCoord);
			}
		}
		else {
			return ;
		}
	}

	public void moveBullet(Vector3 toPos, Vector3 fromPos) {
		// swapRate is seconds per unit of distance: a distance of 2 with swapRate 0.5 takes one
		// second, after which Lerp clamps to the destination.
		float rangeChecker = (Time.time - startTime) / (swapRate * Mathf.Abs((fromPos - toPos).magnitude));
		transform.localPosition = Vector3.Lerp (fromPos, toPos, rangeChecker);
}
}
