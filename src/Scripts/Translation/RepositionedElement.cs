/*
 * Serializable data pairing a transform with its initial local position, initial scale and a
 * relative position.
 */
using UnityEngine;

[System.Serializable]
public class RepositionedElement
{
    public Transform transform;   // display, text and background sprite or text mesh
    private Vector2 relativePosition;
    private Vector2 initPosition;
    private Vector2 initScale;
	
    public RepositionedElement() 
    {
        
    }

    /// <summary>
    /// The initial values come from the arguments, not from t itself.
    /// </summary>
    public RepositionedElement(Transform t, Vector2 initPos, Vector2 initScale)
    {
        transform = t;
        initPosition = initPos;
        this.initScale = initScale;
    }

    /// <summary>
    /// Assigning through this property, unlike through the field or a constructor, also records the
    /// transform's current localPosition and localScale as initial values, dropping z.
    /// </summary>
    public Transform Transform
    {
        get { return transform; }
        set { 
            transform = value;
            initPosition = transform.localPosition;
            initScale = transform.localScale; 
        }
    }
    public Vector2 RelativePosition
    {
        get { return relativePosition; }
        set { relativePosition = value; }
    }
    public Vector2 InitPosition
    {
        get { return initPosition; }
        set { initPosition = value; }
    }
    public Vector2 InitScale
    {
        get { return initScale; }
        set { initScale = value; }
    }

}
