/*
 * Base class for clickable map objects. It raises OnMouseEnterEvent on hover and OnMouseClickEvent
 * on a press followed by a release. The click is dropped when the press starts over UI, or when
 * the camera moved vertically by more than one unit while the button was held, so dragging the map
 * does not count as a tap. Subclasses supply Initialize, which Start calls after caching the main
 * camera, and DoUpdate, which runs every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class MapInteractibleObject : MonoBehaviour
{
    protected bool ignoreUIElements;
    Transform cameraTransform;
    bool mouseIsDown;
    bool cameraIsMoving;
	float cameraYPosition;

    public event System.Action OnMouseEnterEvent;
    public event System.Action OnMouseClickEvent;

    void Start()
    {
        cameraTransform = Camera.main.transform;
        Initialize();
    }

    void Update()
    {
        if (mouseIsDown)
        {
            // The |= keeps the flag true until release, even if the camera comes back.
            cameraIsMoving |= System.Math.Abs(cameraTransform.position.y - cameraYPosition) > 1;
        }

        DoUpdate();
    }

    void OnMouseEnter()
    {
        if (OnMouseEnterEvent != null)
        {
            OnMouseEnterEvent();
        }
    }

    protected abstract void Initialize();
    protected abstract void DoUpdate();

    void OnMouseDown()
    {
        if (!IgnoreMouse())
        {
            mouseIsDown = true;
			cameraYPosition = cameraTransform.position.y;
        }
    }

    void OnMouseUp()
    {
        // A release with no accepted press, such as a press that began over UI, is ignored.
        if (!mouseIsDown)
        {
            return;
        }

        if (!IgnoreMouse() && !cameraIsMoving)
        {
            if (OnMouseClickEvent != null)
            {
                OnMouseClickEvent();
            }
        }

        mouseIsDown = false;
        cameraIsMoving = false;
    }

    /// <summary>
    /// When ignoreUIElements is set, UI never blocks input. Otherwise it checks
    /// GlobalVar.isPointerOverUI first, then each active touch by finger ID, and stops at the first
    /// hit.
    /// </summary>
    bool IgnoreMouse()
    {
        if (!ignoreUIElements)
        {
            bool ignoreMouse = GlobalVar.isPointerOverUI();
            if (!ignoreMouse)
            {
                foreach (var touch in Input.touches)
                {
                    ignoreMouse |= EventSystem.current.IsPointerOverGameObject(touch.fingerId);
                    if (ignoreMouse)
                    {
                        break;
                    }
                }
            }
            return ignoreMouse;
        }
        return false;
    }
}
