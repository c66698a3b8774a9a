/*
 * Sets this object's x to the midpoint of its direct children's renderer bounds, one frame after
 * start; the children move with it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HorizontalCenterChildren : MonoBehaviour {

	private float mostLeft = float.MaxValue;
	private float mostRight = float.MinValue;

	// Use this for initialization
	private IEnumerator Start () {
		yield return null;
		setToCenter();
	}

	private void setToCenter() {
		foreach (Transform t in transform) {
			var rend = t.GetComponent<Renderer>();
			if (rend.bounds.max.x > mostRight)
				mostRight = rend.bounds.max.x;
			if (rend.bounds.min.x < mostLeft)
				mostLeft = rend.bounds.min.x;
		}
			
		// Bounds spanning -2 to 4 give x 1. Every child must have a Renderer.
		float center = (mostRight + mostLeft) / 2;
		transform.position = new Vector2 (center, transform.position.y);
	}
}
