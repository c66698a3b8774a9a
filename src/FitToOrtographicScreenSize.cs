/*
 * Scales this object's renderer uniformly when enabled, so that its width or height matches the
 * orthographic camera's visible width or height.
 */
using UnityEngine;

public class FitToOrtographicScreenSize : MonoBehaviour {

	public Camera currentCam;

	public Fit fitTo;

	public enum Fit {
		fitWidth = 0,
		fitHeight = 1,
	} 

	void OnEnable () {
		fit(fitTo == Fit.fitWidth);
	}

	protected void fit(bool toWidth) {
		
		// Orthographic size is half the view height, so doubling it gives the full visible height
		// in world units.
		var height = currentCam.orthographicSize * 2;
		var targetBounds = 0f;
		var currentBounds = 0f;
		if (toWidth) {
			targetBounds = height * currentCam.aspect;
			currentBounds = GetComponent<Renderer> ().bounds.size.x;
		} else {
			targetBounds = height;
			currentBounds = GetComponent<Renderer> ().bounds.size.y;
		}
		
		var scale = transform.localScale;
		// Each axis gets the same target/current ratio, so proportions stay the same; with size 5
		// and aspect 1.6, the target width is 16, and a renderer 8 wide doubles its scale.
		scale = new Vector3 (targetBounds * scale.x / currentBounds, targetBounds * scale.y / currentBounds, targetBounds * scale.z / currentBounds);
		transform.localScale = scale;
	}
}
