/*
 * Moves this object to the midpoint of two anchors on one axis. Each anchor is a screen edge seen
 * through the camera or another object's position. Anchors are read by index: 0 and 1 for
 * horizontal, 2 and 3 for vertical.
 */
using UnityEngine;

public class CenterPosition : MonoBehaviour {
	
	public CenterSettings settings;
	
	void OnEnable () {
		center();	
	}
	/// <summary>
	/// Landscape centers horizontally and portrait centers vertically, whatever the settings flags
	/// hold.
	/// </summary>
	protected void center(bool isLandscape) {
		if (isLandscape)
			centerHorizontal();
		else
			centerVertical();
	}

	protected void resetLocalPositionAndCenter(bool isLandscape) {
		// Zeroing the local position first makes the kept axis come from the parent's origin,
		// because the midpoint keeps the current position on that axis.
		transform.localPosition = Vector2.zero;
		center(isLandscape);
	}
	
	/// <summary>
	/// Only centerVertical is read here; when it is false the object is centered horizontally
	/// whatever centerHorizontal holds.
	/// </summary>
	protected void center() {
		if (settings.centerVertical)
			centerVertical();
		else
			centerHorizontal();
	}
	
	void centerVertical() {
		var posA = getPosition(settings.achors[2], settings.cam);
		var posB = getPosition(settings.achors[3], settings.cam);
		gameObject.transform.position = getMidPoint(posA, posB, true);
	}
	
	void centerHorizontal() {
		var posA = getPosition(settings.achors[0], settings.cam);
		var posB = getPosition(settings.achors[1], settings.cam);
		gameObject.transform.position = getMidPoint(posA, posB, false);
	}
	
	/// <summary>
	/// Averages one axis and keeps the other, so anchors at x -4 and 6 give x 1. The result is a
	/// Vector2, so assigning it to position sets z to 0.
	/// </summary>
	Vector2 getMidPoint(Vector2 a, Vector2 b, bool vertical) {
		if (vertical)
			return new Vector2(transform.position.x, (a.y + b.y) / 2);
		else
			return new Vector2((a.x + b.x) / 2, transform.position.y);
	}
	
	Vector2 getPosition(CenterSettings.AnchorDataBinder data, Camera current) {
		// An object target wins over the anchor name. A screen target must match the name, such as
		// "top" with screenTop; a mismatch returns zero silently, while an unknown name logs an
		// error.
		if (data.data.target == CenterSettings.Data.Target.targetObject)
			return data.data.gameObject.transform.position;
		
		switch (data.anchor) {
		 	case "top":
				if (data.data.target == CenterSettings.Data.Target.screenTop)
					return current.ViewportToWorldPoint(new Vector3(0.5f, 1 , 0));
				break;
		 	case "bottom":
				if (data.data.target == CenterSettings.Data.Target.screenBottom)
					return current.ViewportToWorldPoint(new Vector3(0.5f, 0 , 0));
				break;
		 	case "left":
				if (data.data.target == CenterSettings.Data.Target.screenLeft)
					return current.ViewportToWorldPoint(new Vector3(0, 0.5f , 0));
				break;
		 	case "right":
				if (data.data.target == CenterSettings.Data.Target.screenRight)
					return current.ViewportToWorldPoint(new Vector3(1, 0.5f , 0));
				break;
			default:
				Debug.LogError("Center settings are not properly set! GameObject : " + name);
				break;
		}
		
		return Vector2.zero;
	}
	
	[System.Serializable]
	public class CenterSettings {
		public Camera cam;
		public bool centerHorizontal;
		public bool centerVertical;
		public AnchorDataBinder[] achors = {
			new AnchorDataBinder("left"), 
			new AnchorDataBinder("right"), 
			new AnchorDataBinder("top"), 
			new AnchorDataBinder("bottom"), 
		};
		
		[System.Serializable] public class Data {
			
			public Target target;
			public GameObject gameObject;
			
			[System.Serializable] public enum Target {
				none			= 0,
				screenTop  		= 1,
				screenBottom  	= 2,
				screenLeft    	= 3,
				screenRight   	= 4,
				targetObject	= 5,
			}
		}
		
		[System.Serializable] public class AnchorDataBinder {
			
			public string anchor;
			public Data data;
			
			public AnchorDataBinder() {}
			
			public AnchorDataBinder(string anchor) {
				this.anchor = anchor;
			}
		}
	}
}
