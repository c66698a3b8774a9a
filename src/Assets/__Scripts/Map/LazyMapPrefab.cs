/*
 * Map part that instantiates a prefab from a Resources path; an empty path returns null, so Load
 * creates nothing.
 */
using UnityEngine;

public class LazyMapPrefab : LazyMapPart
{
    public string PrefabPath;

    protected override GameObject CreateGameObject()
    {
        if (!string.IsNullOrEmpty(this.PrefabPath)) {
            return Instantiate(Resources.Load<Transform>(this.PrefabPath)).gameObject;
        }
        return null;
    }
}
