using System.Collections.Generic;
using UnityEngine;

public static class Extensions
{
    // In-place random order (Fisher-Yates), with the game's seeded random
    public static void Shuffle<T>(this IList<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            T tmp = list[i];
            list[i] = list[j];
            list[j] = tmp;
        }
    }

    // Descendant with that name, null when there is none
    public static Transform GetChild(this Transform transform, string name)
    {
        return GlobalVar.GetChild(transform, name);
    }
}
