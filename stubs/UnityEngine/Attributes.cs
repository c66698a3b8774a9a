// Stand-in for the Unity engine: inspector and editor attributes (no effect outside the editor).
using System;

namespace UnityEngine
{
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class ExecuteInEditModeAttribute : Attribute { }
    public class RequireComponentAttribute : Attribute { public RequireComponentAttribute(Type t) { } public RequireComponentAttribute(Type t, Type t2) { } }
    public class HideInInspectorAttribute : Attribute { }
    public class SerializeFieldAttribute : Attribute { }
    public class AddComponentMenuAttribute : Attribute { public AddComponentMenuAttribute(string menu) { } }
}
