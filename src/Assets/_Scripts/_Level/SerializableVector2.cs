using System;
using UnityEngine;

/// <summary>
/// A Vector2 that the BinaryFormatter can save.
/// </summary>
[Serializable]
public class SerializableVector2
{
	public float x;
	public float y;

	public SerializableVector2(Vector2 vector)
	{
		x = vector.x;
		y = vector.y;
	}

	public void deserializeVector2(out Vector2 vector)
	{
		vector = new Vector2(x, y);
	}
}
