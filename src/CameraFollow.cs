/*
 * Base for camera behaviours: caches the transform in Awake and exposes OnUpdate for subclasses.
 */
#region

using UnityEngine;

#endregion

public class CameraFollow : MonoBehaviour
{
    internal bool isEnableShaking = true;
    protected Transform mTransform;

    private void Awake()
    {
        mTransform = transform;
    }

    public virtual void OnUpdate()
    {
    }
}
