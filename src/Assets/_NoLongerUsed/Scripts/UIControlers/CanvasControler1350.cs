/*
 * Switches a CanvasScaler's reference resolution between 2000x1550 for landscape and 1350x1550 for
 * portrait as the screen aspect changes. Start seeds isRotated from the starting orientation, and
 * Update applies a layout only when the orientation disagrees with that flag, then flips the flag.
 */
using UnityEngine;

public class CanvasControler1350 : MonoBehaviour {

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

		// Example: a 1920x1080 screen gives 1080/1920 = 0.5625, so the landscape resolution is
		// applied. A square screen (ratio exactly 1) matches neither branch and keeps the current
		// setting.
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
	DEVICE 1350 WIDTH
	=============================
	*/

	public void transformOrientation()
	{
		canvasToControl.GetComponent<UnityEngine.UI.CanvasScaler>().referenceResolution = new Vector2(2000, 1550);
	}
	
	public void resetOrientation()
	{
		canvasToControl.GetComponent<UnityEngine.UI.CanvasScaler>().referenceResolution = new Vector2(1350, 1550);
	}

	public void destroyCanvas()
	{
		Destroy(this.gameObject);
	}
}
