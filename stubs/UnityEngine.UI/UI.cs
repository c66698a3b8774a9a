// Stand-in for Unity's UI package (UnityEngine.UI): components kept as data, with their events.
using System;

namespace UnityEngine
{
    public class Canvas : Behaviour { }
}
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour { }
    public class MaskableGraphic : Graphic { }
    public class Text : MaskableGraphic { }
    public class Image : MaskableGraphic { }
    public class RawImage : MaskableGraphic { }
    public class Selectable : MonoBehaviour { }
    public class Button : Selectable { }
    public class Toggle : Selectable { }
    public class InputField : Selectable { }
    public class ScrollRect : MonoBehaviour { }
    public class CanvasScaler : MonoBehaviour { }
}
namespace UnityEngine.EventSystems { public class EventSystem : MonoBehaviour { } }
namespace UnityEngine.Events { public delegate void UnityAction(); }
namespace UnityEngine.SceneManagement { public static class SceneManager { } }

namespace UnityEngine.SocialPlatforms { class _ns { } }
