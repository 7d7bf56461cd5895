using UnityEngine;

/// <summary>
/// Base of every screen controller. GameManager registers a screen with its root object (self)
/// and the controller's Init, Release and Process.
/// </summary>
public class BaseController : MonoBehaviour
{
    public GameObject self
    {
        get { return gameObject; }
    }

    public virtual void Init()
    {
    }

    public virtual void Release()
    {
    }

    public virtual void Process()
    {
    }
}
