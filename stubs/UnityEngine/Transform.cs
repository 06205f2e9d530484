// Stand-in for Unity's Transform (UnityEngine): the hierarchy with local and world position,
// rotation and scale, paths, and the point and direction conversions the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the transform hierarchy and works out world position, rotation and scale from the
    /// local values by walking up the parents. Setting parent keeps the world pose, while the
    /// internal SetParentKeepLocal keeps the local one and moves the object between parent and root
    /// lists. Space here has only Self, unlike Unity, which also has World as 0, the value
    /// Translate then treats as world space.
    /// </summary>
    public enum Space { Self = 1 }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentInternal;
        [NonSerialized] readonly List<Transform> children = new List<Transform>();

        [NonSerialized] public Vector3 localPosition;
        [NonSerialized] public Quaternion localRotation = Quaternion.identity;
        [NonSerialized] public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentInternal; }
            set
            {
                Vector3 pos = position;
                Quaternion rot = rotation;
                Vector3 scale = lossyScale;
                SetParentKeepLocal(value);
                position = pos;
                rotation = rot;
                localScale = parentInternal == null ? scale : Div(scale, parentInternal.lossyScale);
            }
        }

        internal void SetParentKeepLocal(Transform value)
        {
            if (parentInternal == value) return;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentInternal != null) parentInternal.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentInternal = value;
            if (value != null) value.children.Add(this);
            else if (!gameObject.isAsset) Engine.roots.Add(gameObject);
            if (wasActive != gameObject.activeInHierarchy) Engine.ActivityChanged(gameObject);
        }

        public Transform root { get { Transform t = this; while (t.parentInternal != null) t = t.parentInternal; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part && !c.destroyed);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string name) { return Find(name); }

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform c in new List<Transform>(children))
                foreach (Transform d in c.SelfAndDescendants()) yield return d;
        }

        public Vector3 lossyScale
        {
            get { return parentInternal == null ? localScale : Vector3.Scale(parentInternal.lossyScale, localScale); }
        }
        public Vector3 position
        {
            get { return parentInternal == null ? localPosition : parentInternal.TransformPoint(localPosition); }
            set { localPosition = parentInternal == null ? value : parentInternal.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentInternal == null ? localRotation : parentInternal.rotation * localRotation; }
            set { localRotation = parentInternal == null ? value : Quaternion.Inverse(parentInternal.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p) { return Div(Quaternion.Inverse(rotation) * (p - position), lossyScale); }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.Self ? rotation * translation : translation;
        }
        public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }

        public void LookAt(Transform target) { if (target) LookAt(target.position); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(dir, Vector3.up);
        }

        static Vector3 Div(Vector3 v, Vector3 s)
        {
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }
    }
}
