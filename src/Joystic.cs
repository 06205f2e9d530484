using UnityEngine;

/// <summary>
/// Records the touch position in the parent's local space while the joystick is pressed or dragged.
/// </summary>
public class Joystic : MonoBehaviour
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
    }

    private void SetPos()
    {
        touch = UICamera.currentTouch;
        touchPos = m_parent.InverseTransformPoint(touch.pos);
        print(touchPos);
    }
    
    private void OnDrag (Vector2 delta)
    {
        SetPos(); 
    }
   
}
