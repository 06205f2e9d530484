/*
 * Pushes any rigidbody entering the trigger toward the point 50 units above the origin, and
 * restarts a tween from its beginning; OnFinishedMove plays that tween in reverse.
 */
using UnityEngine;

public class LiftTrigger : MonoBehaviour {

    public UITweener tweener;

    Vector3 targetPos = new Vector3(0f, 50f, 0f);

    void OnTriggerEnter(Collider other)
    {
        Rigidbody rigidbody = other.attachedRigidbody;
        if (rigidbody)
        {
            Vector3 dir = (targetPos - rigidbody.transform.position).normalized;
            rigidbody.AddForce(dir * 600f, ForceMode.Acceleration);
        }
        ShowLift();
    }

    public void ShowLift()
    {
        tweener.ResetToBeginning();
        tweener.PlayForward(); 
    }

    public void OnFinishedMove()
    {
        tweener.PlayReverse();
    }
}
