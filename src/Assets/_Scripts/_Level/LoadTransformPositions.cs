/*
 * Restores saved transform layouts for this object and its children from a binary file in
 * Application.persistentDataPath. Start calls LoadPositions, and because of ExecuteInEditMode this
 * happens in the editor as well as in play mode. LoadPositions deserialises a list of
 * PrefabPositionInfo and looks at each entry's Name. An empty name targets this object; any other
 * name targets the child found under it. initializeValues applies either the RectTransform or the
 * plain Transform data, then any HorizontalVerticalPosition and HorizontalVerticalScale values.
 * Entries with no matching child are not applied; their stored values are written to the error log
 * instead.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
	
[ExecuteInEditMode]
public class LoadTransformPositions : MonoBehaviour
{
	/// <summary>
	/// Each LoadPositions call replaces this list with the deserialised one.
	/// </summary>
	private List<PrefabPositionInfo> lPPI = new List<PrefabPositionInfo>();

	private void Start()
	{
		LoadPositions();
	}

	/// <summary>
	/// Loads previously saved positions from file.
	/// Applies the saved positional values to this transform and to each named child.
	/// Loads an associated PositionInfo to each child.
	/// </summary>
	public void LoadPositions()
	{
		BinaryFormatter bf0 = new BinaryFormatter();
		// FileMode.Open throws when the file does not exist, so Start stops before anything is
		// applied.
		FileStream file0 = File.Open(Application.persistentDataPath + "/ccPrefabTransformPositions.cc", FileMode.Open);
		// The cast throws InvalidCastException unless the file holds a List<PrefabPositionInfo>.
		lPPI = (List<PrefabPositionInfo>)bf0.Deserialize(file0);
		file0.Close();

		foreach (PrefabPositionInfo ppi in lPPI)
		{
			// root - has no name
			if (string.IsNullOrEmpty(ppi.Name))
			{
				// A null name also counts as the root entry, since IsNullOrEmpty accepts both.
				initializeValues(transform, ppi);
				continue;
			}

			string childName = ppi.Name;
			
			// A null result means no child matched this name, and the entry falls through to the
			// logging branch.
			Transform childTransform = transform.FindChild(childName);
		
			if (childTransform != null)
			{
				initializeValues(childTransform, ppi);
			}
			else
			{
				Debug.LogError("Child " + childName + " is not found. Consider not to apply prefab.");
				// An entry carries either plain transform data or rect data. With no
				// transformToSave, the rect fields are printed instead.
				if (ppi.transformToSave != null)
				{
					Debug.LogError("Local position is: (" + ppi.transformToSave.positionX + "," + ppi.transformToSave.positionY + "," + ppi.transformToSave.positionZ + ") " +
						"\nLocal rotation is: (" + ppi.transformToSave.rotationX + "," + ppi.transformToSave.rotationY + "," + ppi.transformToSave.rotationZ + "," +  ppi.transformToSave.rotationW + ") " +
						"\nLocal scale is: (" + ppi.transformToSave.scaleX + "," + ppi.transformToSave.scaleY + "," + ppi.transformToSave.scaleZ + ")");
				}
				else
				{
					Debug.LogError("Local position is: (" + ppi.rectTransformToSave.positionX + "," + ppi.rectTransformToSave.positionY + "," + ppi.rectTransformToSave.positionZ + ") " +
						"\nLocal rotation is: (" + ppi.rectTransformToSave.rotationX + "," + ppi.rectTransformToSave.rotationY + "," + ppi.rectTransformToSave.rotationZ + "," + ppi.rectTransformToSave.rotationW + ") " +
						"\nLocal scale is: (" + ppi.rectTransformToSave.scaleX + "," + ppi.rectTransformToSave.scaleY + "," + ppi.rectTransformToSave.scaleZ + ") " +
						"\nWidth and height are: (" + ppi.rectTransformToSave.width + "," + ppi.rectTransformToSave.height + ")" + 
						"\nAcnors MIN are: (" + ppi.rectTransformToSave.anchorsMinX + "," + ppi.rectTransformToSave.anchorsMinY + ") " +
						"\nAcnors MAX are: (" + ppi.rectTransformToSave.anchorsMaxX + "," + ppi.rectTransformToSave.anchorsMaxY + ") " +
						"\nPivots are: (" + ppi.rectTransformToSave.pivotX + "," + ppi.rectTransformToSave.pivotY + ")");
				}
				
				// In this branch childTransform is null, so the check passes and the saved scale
				// is always printed.
				if (childTransform == null || childTransform.GetComponent<HorizontalVerticalScale>() != null)
				{
					// The catch logs a missing horizontalScale or verticalScale and lets the loop
					// continue with the next entry.
					try 
					{
						Debug.LogError("Horizontal scale is: (" + ppi.horizontalScale.x + "," + ppi.horizontalScale.y + ") " + 
							"\nVertical scale is: (" + ppi.verticalScale.x + "," + ppi.verticalScale.y + ")");
					}
					catch (System.NullReferenceException e)
					{
						Debug.LogError("No scale for child " + childName + "\n\n" + e.StackTrace);
					}
				}
				// As with the scale block, this condition is true here, so the saved position is
				// always printed.
				if (childTransform == null || childTransform.GetComponent<HorizontalVerticalPosition>() != null)
				{
					try 
					{
						Debug.LogError("Horizontal position is: (" + ppi.horizontalPosition.x + "," + ppi.horizontalPosition.y + ") " + 
							"\nVertical position is: (" + ppi.verticalPosition.x + "," + ppi.verticalPosition.y + ")");
					}
					catch (System.NullReferenceException e)
					{
						Debug.LogError("No position for child " + childName + "\n\n" + e.StackTrace);
					}
				}
			}
		}
	}

	/// <summary>
	/// A RectTransform on the target selects rectTransformToSave; otherwise transformToSave is
	/// used, so the entry must carry the matching one.
	/// </summary>
	private void initializeValues(Transform transformToInitialize, PrefabPositionInfo ppi)
	{
		RectTransform rt = transformToInitialize.gameObject.GetComponent<RectTransform>();
		HorizontalVerticalPosition hvp = transformToInitialize.gameObject.GetComponent<HorizontalVerticalPosition>();
		HorizontalVerticalScale hvs = transformToInitialize.gameObject.GetComponent<HorizontalVerticalScale>();
		
		if (rt != null)
		{
			ppi.rectTransformToSave.deserializeRectTransform(rt);
		}
		else
		{
			ppi.transformToSave.deserializeTransform(transformToInitialize);
		}

		// One buffer is reused as the out target for all four vector pairs.
		Vector2 vectorToDeserialize = Vector2.zero;

		// Position data is read only when the target has HorizontalVerticalPosition; the entry
		// must then hold both horizontalPosition and verticalPosition.
		if (hvp != null)
		{
			ppi.horizontalPosition.deserializeVector2(out vectorToDeserialize);
			hvp.Horizontal.x = vectorToDeserialize.x;
			hvp.Horizontal.y = vectorToDeserialize.y;

			ppi.verticalPosition.deserializeVector2(out vectorToDeserialize);
			hvp.Vertical.x = vectorToDeserialize.x;
			hvp.Vertical.y = vectorToDeserialize.y;
		}
		
		// Scale data follows the same rule: it is read only when HorizontalVerticalScale is
		// present, and it needs both horizontalScale and verticalScale.
		if (hvs != null)
		{
			ppi.horizontalScale.deserializeVector2(out vectorToDeserialize);
			hvs.Horizontal.x = vectorToDeserialize.x;
			hvs.Horizontal.y = vectorToDeserialize.y;

			ppi.verticalScale.deserializeVector2(out vectorToDeserialize);
			hvs.Vertical.x = vectorToDeserialize.x;
			hvs.Vertical.y = vectorToDeserialize.y;
		}
	}
}
