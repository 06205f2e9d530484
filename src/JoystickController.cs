using UnityEngine;

/// <summary>
/// The match's joystick: records the touch position in the parent's local space while it is pressed
/// or dragged, and gives the drag as a direction of at most length one.
/// </summary>
public class JoystickController : MonoBehaviour
{
    public float halfRadius = 60f;
    public Vector2 currentNPosition;

    private Transform m_transform;
    private Transform m_parent;
    private GameObject m_gameObject;

    private Vector2 _center;
    private float _OneOverHalfRadius;
    private UICamera.MouseOrTouch touch;
    private Vector2 touchPos;

    private void Awake()
    {
        m_transform = transform;
        m_gameObject = gameObject;
        m_parent = m_transform.parent;
        _center = new Vector2(m_transform.position.x, m_transform.position.y);
        // Stored as a reciprocal so positions can be scaled by multiplication; with a radius of 60
        // it is about 0.0167.
        _OneOverHalfRadius = 1f / halfRadius; 
    }

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            SetPos();
        }
        else
        {
            currentNPosition = Vector2.zero;
        }
    }

    private void SetPos()
    {
        touch = UICamera.currentTouch;
        touchPos = m_parent.InverseTransformPoint(UICamera.currentCamera.ScreenToWorldPoint(touch.pos));
        print(touchPos);
        // The stick's direction, one at the edge of halfRadius and no further.
        currentNPosition = (touchPos - _center) * _OneOverHalfRadius;
        if (currentNPosition.sqrMagnitude > 1f)
        {
            currentNPosition = currentNPosition.normalized;
        }
    }

    /// <summary>
    /// A hidden stick points nowhere.
    /// </summary>
    private void OnDisable()
    {
        currentNPosition = Vector2.zero;
    }

    public void SetVisible(bool visible)
    {
        gameObject.SetActiveRecursively(visible);
    }
    
    private void OnDrag (Vector2 delta)
    {
        SetPos(); 
    }
   
}
