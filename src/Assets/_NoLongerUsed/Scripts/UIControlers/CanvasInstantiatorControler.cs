/*
 * Lets another component block and unblock input on a stored window by toggling the window's
 * CanvasGroup.blocksRaycasts. sourceCanvas must be assigned first, and the window needs a
 * CanvasGroup.
 */
using UnityEngine;

public class CanvasInstantiatorControler : MonoBehaviour
{
	private GameObject sourceWindow;

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	public GameObject sourceCanvas
	{
		get{ return sourceWindow; }
		set{ sourceWindow = value; }
	}

	public void disableSourceCanvasButtons()
	{
		sourceWindow.GetComponent<CanvasGroup>().blocksRaycasts  = false;
	}

	public void enableSourceCanvasButtons()
	{
		sourceWindow.GetComponent<CanvasGroup>().blocksRaycasts  = true;
	}
}
