// Stand-in for the Unity engine: TextAnchor (where TextMesh and UI text sit in their box).
using System;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
