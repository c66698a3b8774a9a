/*
 * Generic pair holding one value per screen orientation, landscape and portrait.
 */
using System;
using System.Xml.Serialization;

using UnityEngine;

[Serializable]
public abstract class A_LandscapePortraitDataHolder<T> where T:class
{
    public T landscape;
    public T portrait;
}
