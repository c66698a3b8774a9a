/*
 * Snapshots the layout of this object's hierarchy to a file. Start creates a save button from a
 * prefab and wires it to SavePositions. SavePositions rebuilds the PrefabPositionInfo list by a
 * depth-first walk from this transform and writes it with BinaryFormatter to a fixed file under
 * Application.persistentDataPath. Each entry keeps a slash-separated path name, either a plain or
 * a rect transform snapshot, and any horizontal/vertical position and scale data.
 * SerializableTransform and SerializableRectTransform hold the values and can write them back onto
 * a transform.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class SaveTransformPositions : MonoBehaviour
{
	public Transform SaveButtonPrefab;
	/// <summary>
	/// This list is shared across calls, and SavePositions clears it first so each file holds only
	/// the current snapshot.
	/// </summary>
	private List<PrefabPositionInfo> lPPI = new List<PrefabPositionInfo>();
	private Button saveButton;

	private void Start()
	{
		saveButton = Instantiate(SaveButtonPrefab).GetComponentInChildren<Button>();
		saveButton.onClick.AddListener(SavePositions);
	}

	/// <summary>
	/// Saves to file, overwriting any previous save.
	/// Saves the positional values of this transform and every child.
	/// Saves an additional PositionInfo for each child.
	/// </summary>
	public void SavePositions()
	{
		// Plays the press animation on a SkeletonAnimation, which must sit on the button's object
		// or one of its parents.
		saveButton.GetComponentInParent<SkeletonAnimation>().state.SetAnimation(0, "Press", false);
		lPPI.Clear();

		RecursiveFindChildren(transform, "prefabRoot");

		BinaryFormatter bf0 = new BinaryFormatter();
		FileStream file0 = File.Create(Application.persistentDataPath + "/ccPrefabTransformPositions.cc");
		bf0.Serialize(file0, lPPI);
		file0.Close();
	}

	/// <summary>
	/// FROM 0 => 0/N(0) => 0/N(0)/N(1) => 0/N(0)/N(1)/N(2) =>
	///                     0/N(0)/N(3) => 0/N(0)/N(3)/N(4)
	/// FROM 5 => 5/N(5) => 5/N(5)/N(6) => 5/N(5)/N(6)/N(7) =>
	///                     5/N(5)/N(8) => 5/N(5)/N(8)/N(9)
	///                     
	/// Root transform is sort of "hidden" and has no name (name property is string.empty). 
	/// Child listen in PPI matches the prefab setup (e.g. 0.N(0) == Dolls/InGameSceneObjects/Level/Prefab Object/Collectable/PrefabRoot/Prefab Overlay))
	/// </summary>
	public void RecursiveFindChildren(Transform parent, string name)
	{
		// The sentinel is passed only for the root, so the root's own path is empty.
		if (string.Equals(name, "prefabRoot"))
		{
			name = string.Empty;
		}
		else if (string.IsNullOrEmpty(name))
		{
			// First-level children get just their own name, with no leading slash.
			name += parent.name;
		}
		else
		{
			// Example: a root with child A, which holds child B, yields the entries "", "A" and
			// "A/B". Each parent is added before its children.
			name += "/" + parent.name;
		}

		lPPI.Add(new PrefabPositionInfo(parent.gameObject, name));
		foreach (Transform child in parent)
		{
			RecursiveFindChildren(child, name);
		}
	}
}

#region Classes and ChildPPI + serialized versions

[System.Serializable]
public class SerializableTransform
{
	public float positionX;
	public float positionY;
	public float positionZ;
	public float rotationX;
	public float rotationY;
	public float rotationZ;
	public float rotationW;
	
	public float scaleX;
	public float scaleY;
	public float scaleZ;
	
	/// <summary>
	/// SerializableRectTransform needs this constructor, because its own constructor implicitly
	/// calls it before filling every field itself.
	/// </summary>
	public SerializableTransform() {}
	
	public SerializableTransform(Transform t)
	{
		positionX = t.localPosition.x;
		positionY = t.localPosition.y;
		positionZ = t.localPosition.z;
		// The quaternion components are stored raw rather than as Euler angles, so restoring gives
		// back the same rotation without conversion.
		rotationX = t.localRotation.x;
		rotationY = t.localRotation.y;
		rotationZ = t.localRotation.z;
		rotationW = t.localRotation.w;
		
		scaleX = t.localScale.x;
		scaleY = t.localScale.y;
		scaleZ = t.localScale.z;
	}
	
	/// <summary>
	/// Overwrites local position, rotation and scale; anything else on the transform stays as it
	/// is.
	/// </summary>
	public void deserializeTransform(Transform temp)
	{
		temp.localPosition = new Vector3(positionX, positionY, positionZ);
		temp.localRotation = new Quaternion(rotationX, rotationY, rotationZ, rotationW);
		temp.localScale = new Vector3(scaleX, scaleY, scaleZ);
	}
}


[System.Serializable]
public class SerializableRectTransform : SerializableTransform
{
	public float anchorsMinX, anchorsMinY;
	public float anchorsMaxX, anchorsMaxY;
	public float pivotX, pivotY;
	public float width, height;
	
	public SerializableRectTransform(RectTransform rt)
	{
		positionX = rt.localPosition.x;
		positionY = rt.localPosition.y;
		positionZ = rt.localPosition.z;
		rotationX = rt.localRotation.x;
		rotationY = rt.localRotation.y;
		rotationZ = rt.localRotation.z;
		rotationW = rt.localRotation.w;
		
		scaleX = rt.localScale.x;
		scaleY = rt.localScale.y;
		scaleZ = rt.localScale.z;
		
		anchorsMinX = rt.anchorMin.x;
		anchorsMinY = rt.anchorMin.y;
		anchorsMaxX = rt.anchorMax.x;
		anchorsMaxY = rt.anchorMax.y;
		pivotX = rt.pivot.x;
		pivotY = rt.pivot.y;
		// sizeDelta equals the width and height only when the anchors coincide. With stretched
		// anchors, it is the size offset from the anchor rectangle.
		width = rt.sizeDelta.x;
		height = rt.sizeDelta.y;
	}
	
	public void deserializeRectTransform(RectTransform temp)
	{
		// Restores the inherited transform fields first, then the rect-specific ones.
		deserializeTransform(temp);
		temp.anchorMin = new Vector2(anchorsMinX, anchorsMinY);
		temp.anchorMax = new Vector2(anchorsMaxX, anchorsMaxY);
		temp.pivot = new Vector2(pivotX, pivotY);
		temp.sizeDelta = new Vector2(width, height);
	}
}

/// <summary>
/// Prefab position info. Stores positional values and additionally positinal info of all important scripts per child.
/// Since Serializable* hold all the info, they are the ones, which are saved.
/// </summary>
[System.Serializable]
public class PrefabPositionInfo
{
	public SerializableTransform transformToSave;
	public SerializableRectTransform rectTransformToSave;

	public SerializableVector2 horizontalPosition;
	public SerializableVector2 verticalPosition;

	public SerializableVector2 horizontalScale;
	public SerializableVector2 verticalScale;

	public string Name;

	public PrefabPositionInfo(GameObject go, string name)
	{
		// Any of these components may be missing, and a missing one leaves its fields null.
		HorizontalVerticalPosition hvp = go.GetComponent<HorizontalVerticalPosition>();
		HorizontalVerticalScale hvs = go.GetComponent<HorizontalVerticalScale>();
		RectTransform rt = go.GetComponent<RectTransform>();

		Name = name;
		if (hvp != null)
		{
			horizontalPosition = new SerializableVector2(hvp.Horizontal);
			verticalPosition = new SerializableVector2(hvp.Vertical);
		}

		if (hvs != null)
		{
			horizontalScale = new SerializableVector2(hvs.Horizontal);
			verticalScale = new SerializableVector2(hvs.Vertical);
		}

		// Exactly one of rectTransformToSave and transformToSave is set and the other stays null,
		// so readers must check which one is null.
		if (rt != null)
		{
			rectTransformToSave = new SerializableRectTransform(rt);
		}
		else
		{
			transformToSave = new SerializableTransform(go.transform);
		}
	}
}
#endregion
