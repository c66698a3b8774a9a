/*
 * Map part whose child object comes from an assigned delegate; with no delegate assigned,
 * CreateGameObject returns null and nothing loads.
 */
using System;
using UnityEngine;

public class LazyMapPartCustom: LazyMapPart
{
    public Func<GameObject> GameObjectCreator;
    protected override GameObject CreateGameObject()
    {
        if (this.GameObjectCreator != null)
        {
            return this.GameObjectCreator();
        }
        return null;
    }
}
