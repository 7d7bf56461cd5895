/*
 * Base for touch-receiving components, where each handler returns false unless overridden. A true
 * return tells InputManager the touch was consumed and stops it passing the touch to later raycast
 * hits. Subclasses set focus to receive non-Began phases through InputManager's focus list
 * instead.
 */
using UnityEngine;

public class InputBase : MonoBehaviour {

    protected bool focus;

	public bool IsFocused()
    {
        return focus;
    }

    public virtual bool OnTouchDown(Vector2 point)
    {
        return false;
    }

    public virtual bool OnTouchUp(Vector2 point)
    {
        return false;
    }

    public virtual bool OnTouchMove(Vector2 point)
    {
        return false;
    }

    public virtual bool OnTouchExit(Vector2 point)
    {
        return false;
    }
}
