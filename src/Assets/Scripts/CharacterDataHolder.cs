/*
 * Records a RectTransform's layout together with a skin enum and a sorting order, and writes all
 * three back through ref parameters.
 */
using System;

using UnityEngine;

[Serializable]
public class CharacterDataHolder : RectTransformHolder
{
    public CharactersSkin skin;
    public int sortingOrder;

    public void TryStore(RectTransform t, string skin, int sortingOrder)
    {
        // Stores when the transform is flagged changed or either extra value differs from the
        // stored one.
        if (t.hasChanged || !skin.ToString().Equals(this.skin.ToString()) || sortingOrder != this.sortingOrder)
            Store(t, skin, sortingOrder);
    }

    protected void Store(RectTransform rt, string skin, int sortingOrder)
    {
        base.Store(rt);
        // Enum.Parse throws if the name matches no CharactersSkin member.
        this.skin = (CharactersSkin)Enum.Parse(typeof(CharactersSkin), skin);
        this.sortingOrder = sortingOrder;
    }

    public void CopyValues(ref RectTransform rt, ref string skin, ref int sortingOrder)
    {
        base.CopyValues(ref rt);
        skin = this.skin.ToString();
        sortingOrder = this.sortingOrder;
    }
}
