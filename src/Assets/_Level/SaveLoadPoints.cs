/*
 * Stores and restores the local x/y positions of level markers placed under a map.
 * SavePointsPositions turns each child of Map tagged LevelPoint into a levelPointPositionInfo
 * record, keyed by the level on its LevelPointScript, and writes the list with BinaryFormatter to
 * a fixed file under Application.persistentDataPath. LoadPointsPositions reads that file back and
 * moves each tagged child that has a matching record. ExecuteInEditMode lets this component run
 * while the scene is being edited.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

[ExecuteInEditMode]
public class SaveLoadPoints : MonoBehaviour {

	public Transform Map;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	public void SavePointsPositions()
	{
		List<levelPointPositionInfo> levelPointsPosData = new List<levelPointPositionInfo>();
		// Iterating a Transform visits only its immediate children, so markers nested deeper are
		// not saved.
		foreach (Transform child in Map)
		{
			if (child.tag == "LevelPoint")
			{
				levelPointPositionInfo temp = new levelPointPositionInfo(child, child.GetComponent<LevelPointScript>().Level);
				levelPointsPosData.Add(temp);
			}
		}

		BinaryFormatter bf0 = new BinaryFormatter();
		FileStream file0 = File.Create(Application.persistentDataPath  + "/ccLevelPointsPositions.cc");
		bf0.Serialize(file0, levelPointsPosData);
		file0.Close();
	}

	public void LoadPointsPositions()
	{
		List<levelPointPositionInfo> levelPointsPosData = new List<levelPointPositionInfo>();
		
		BinaryFormatter bf0 = new BinaryFormatter();
		// FileMode.Open throws if no save has created the file yet.
		FileStream file0 = File.Open(Application.persistentDataPath + "/ccLevelPointsPositions.cc", FileMode.Open);
		levelPointsPosData = (List<levelPointPositionInfo>)bf0.Deserialize(file0);
		file0.Close();

		foreach (Transform child in Map)
		{
			if (child.tag == "LevelPoint")
			{
				foreach (levelPointPositionInfo ppi in levelPointsPosData)
				{
					if (ppi.Level == child.GetComponent<LevelPointScript>().Level)
					{
						// The two-argument Vector3 sets z to 0. If several records share a level,
						// the last matching record in the list wins.
						child.localPosition = new Vector3(ppi.positionX, ppi.positionY);
					}
				}
			}
		}
	}
	
}
#region Classes and ChildPPI + serialized versions

[System.Serializable]
public class levelPointPositionInfo
{
	public float positionX;
	public float positionY;
	public int Level;
	public levelPointPositionInfo(Transform t, int l)
	{
		positionX = t.localPosition.x;
		positionY = t.localPosition.y;
		Level = l;
	}
}
#endregion
