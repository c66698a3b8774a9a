// Stand-in for the Unity engine: rendering, audio, animation and physics components kept as plain state.
using System;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class Material : Object { }
    public class Shader : Object { }
    public class Mesh : Object { }
    public class AudioClip : Object { }
    public class Renderer : Component { }
    public class SpriteRenderer : Renderer { }
    public class MeshRenderer : Renderer { }
    public class TextMesh : Component { }
    public class Camera : Behaviour { }
    public class ParticleSystem : Component { }
    public class Animator : Behaviour { }
    public struct AnimatorStateInfo { }
    public class Animation : Behaviour { }
    public class AudioSource : Behaviour { }
    public class Collider2D : Behaviour { }
    public class Rigidbody2D : Component { }
    public class GUITexture : Behaviour { }
}
