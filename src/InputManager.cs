using System.Collections.Generic;
using UnityEngine;

public class InputManager : MonoBehaviour 
{
    public static InputManager Instance;
    public LayerMask touchInputMask;

    private List<InputBase> focused;

    private Vector2 touchPosition;
    private Vector2 prevTouchPosition;
    private Vector2 deltaPosition;

    private bool lockTouchListener;

    private void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        focused = new List<InputBase>();
        lockTouchListener = false;

        touchPosition = new Vector2();
        prevTouchPosition = new Vector2();
        deltaPosition = new Vector2();
    }

	public void Release()
    {
        focused.Clear();
        lockTouchListener = false;
    }

    public void LockListener(bool _lock)
    {
        lockTouchListener = _lock;
    }

    public bool IsListenerLocked()
    {
        return lockTouchListener;
    }

    public Vector2 GetTouchPosition()
    {
        return touchPosition;
    }

    public Vector2 GetDeltaPosition()
    {
        return deltaPosition;
    }

    public bool HasFocusedObjects()
    {
        return focused.Count > 0;
    }

    public void SetFocus(InputBase _focus)
    {
        focused.Add(_focus);
    }

    public void RemoveFocus(InputBase _focus)
    {
        focused.Remove(_focus);
    }

    public void ClearFocus()
    {
        focused.Clear();
    }

    void CheckTouch(TouchPhase phase,Vector3 position)
    {
        Vector3 worldPoint = Camera.main.ScreenToWorldPoint(position);
        RaycastHit2D[] ray = Physics2D.RaycastAll(worldPoint, Vector2.zero, 20f, touchInputMask);
        for (int i = 0; i < ray.Length; i++)
        {
            GameObject button = ray[i].transform.gameObject;
            InputBase input = button.GetComponent<InputBase>();
            if (input && Touch(input,phase, ray[i].point))
            {
                break;
            }
        }
    }

    bool Touch(InputBase input, TouchPhase phase, Vector2 point, bool focus = false)
    {
        bool success = false;
        if (input != null && input.IsFocused() == focus)
        {
            if (phase == TouchPhase.Began)
            {
                success = input.OnTouchDown(point);
            }
            if (phase == TouchPhase.Ended)
            {
                success = input.OnTouchUp(point);
            }
            if (phase == TouchPhase.Stationary || phase == TouchPhase.Moved)
            {
                success = input.OnTouchMove(point);
            }
            if (phase == TouchPhase.Canceled)
            {
                success = input.OnTouchExit(point);
            }
        }

        return success;
    }

    void FocusedItems()
    {
        TouchPhase phase = TouchPhase.Began;
        Vector3 pos = new Vector3();

        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            phase = touch.phase;
            pos = touch.position;
        }

#if UNITY_EDITOR
        if (Input.GetMouseButtonDown(0))
        {
            phase = TouchPhase.Began;
            pos = Input.mousePosition;
        }
        else
        if (Input.GetMouseButtonUp(0))
        {
            phase = TouchPhase.Ended;
            pos = Input.mousePosition;
        }
        else
        if (Input.GetMouseButton(0))
        {
            phase = TouchPhase.Moved;
            pos = Input.mousePosition;
        }
#endif

        Vector2 point = Camera.main.ScreenToWorldPoint(pos);
        if (phase != TouchPhase.Began)
        {
            for (int i = focused.Count - 1; i >= 0; i--)
            {
                InputBase input = focused[i];
                Touch(input, phase, point, true);
            }
        }
    }

    public void Process()
    {
        prevTouchPosition = touchPosition;
        if (lockTouchListener)
        {
            return;
        }

        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            CheckTouch(touch.phase, touch.position);
            touchPosition = Camera.main.ScreenToWorldPoint(touch.position);
            if (touch.phase == TouchPhase.Began)
            {
                prevTouchPosition = touchPosition;
            }
        }

#if UNITY_EDITOR
        if (Input.GetMouseButtonDown(0))
        {
            CheckTouch(TouchPhase.Began, Input.mousePosition);
            touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            prevTouchPosition = touchPosition;
        }
        else
            if (Input.GetMouseButtonUp(0))
        {
            CheckTouch(TouchPhase.Ended, Input.mousePosition);
            touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        else
            if (Input.GetMouseButton(0))
        {
            CheckTouch(TouchPhase.Moved, Input.mousePosition);
            touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
#endif

        FocusedItems();

        deltaPosition = touchPosition - prevTouchPosition;
    }
}
