// Stand-in for the Unity engine: object model (Object, GameObject, Component, Transform, MonoBehaviour).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object { public string name; }
    public class Component : Object { }
    public class Behaviour : Component { public bool enabled = true; }
    public class MonoBehaviour : Behaviour { }
    public class GameObject : Object { }
    public class Transform : Component, IEnumerable { public IEnumerator GetEnumerator() { yield break; } }
    public class RectTransform : Transform { }
    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { }
    public class AsyncOperation : YieldInstruction { }
    public class StateMachineBehaviour : ScriptableObject { public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { } }
    public class ScriptableObject : Object { }
}
namespace UnityEngine { public class Debug { } }
