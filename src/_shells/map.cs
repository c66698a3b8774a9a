// TEMPORARY shells (owner: map/ui helper). Each type moves to its real file and leaves this one.
using System;
namespace LoadingScreen { class _ns { } }
namespace Activities { class _ns { } }
public class CanvasWindow : UnityEngine.MonoBehaviour { protected virtual bool InitializeWindow() { return true; } protected virtual void UpdateWindow() { } protected virtual void OnEnable() { } }
public enum WindowType { }
public enum WindowSize { }
public interface WindowWithTabs { }
public class TabPanel : UnityEngine.MonoBehaviour { }
public enum ClashModeWindowType { }
public enum MapMoveDirection { }
public class Checkbox : UnityEngine.MonoBehaviour { public delegate void OnCheckboxValueChangeHandler(); }
public enum CharactersSkin { }
public class HorizontalVerticalScale : UnityEngine.MonoBehaviour { public virtual void UpdateOrientation(bool b) { } }
public abstract class AHorizontalVerticalSpriteAssign<T> : UnityEngine.MonoBehaviour { protected virtual void assignSprite(UnityEngine.Sprite s) { } }
public class HVPositionPlatformSettings { }
public delegate void OnFadeIn();
public delegate void OnFadeOut();
public enum AssignTrigger { }
public interface IBaseDataHolder<T> { }
