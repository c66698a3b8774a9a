/*
 * Does the same orientation switching as the 1350 variant, but for an 854x480 layout. Landscape
 * sets the reference resolution to 854x480 and matches height; portrait sets 480x854 and matches
 * width.
 */
using UnityEngine;

public class CanvasControler854 : MonoBehaviour {

	private float aspectRatio;
	public bool isRotated;
	public GameObject canvasToControl;

	// Use this for initialization
	void Start ()
	{
		aspectRatio = (float) Screen.height / (float)Screen.width;

		if(aspectRatio < 1f)
		{
			isRotated = true;
		}
		else
		{
			isRotated = false;
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		aspectRatio = (float) Screen.height / (float)Screen.width;

		// Here isRotated true means the last applied layout was portrait, so on the first
		// landscape frame after Start, transformOrientation runs once.
		if(aspectRatio < 1f && isRotated == true)
		{
			transformOrientation();
			isRotated = !isRotated;
		}
		if(aspectRatio > 1f && isRotated == false)
		{
			resetOrientation();
			isRotated = !isRotated;
		}
	}

	/*
	=============================
	DEVICE 854 WIDTH
	=============================
	*/

	public void transformOrientation()
	{
		// A matchWidthOrHeight of 1 scales the canvas by screen height, and 0 scales it by screen
		// width.
		canvasToControl.GetComponent<UnityEngine.UI.CanvasScaler>().matchWidthOrHeight = 1;
		canvasToControl.GetComponent<UnityEngine.UI.CanvasScaler>().referenceResolution = new Vector2(854, 480);
	}
	
	public void resetOrientation()
	{
		canvasToControl.GetComponent<UnityEngine.UI.CanvasScaler>().matchWidthOrHeight = 0;
		canvasToControl.GetComponent<UnityEngine.UI.CanvasScaler>().referenceResolution = new Vector2(480, 854);
	}

	public void destroyCanvas()
	{
		Destroy(this.gameObject);
	}
}
