// Stand-in for Unity's Transform and RectTransform: a plain hierarchy of positions, Euler angles and scales.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the hierarchy as child lists, and world position goes up through the parents'
    /// TransformPoint. World eulerAngles, however, is the plain sum of the parents' angles, where
    /// Unity composes rotations. The two agree when every rotation is about the z axis alone.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        internal void CopyTo(Transform t)
        {
            t.localPosition = localPosition; t.localEulerAngles = localEulerAngles; t.localScale = localScale;
            if (gameObject != null && t.gameObject == gameObject)
            {
                t._parent = _parent;
                if (!(_parent is null)) _parent.children[_parent.children.IndexOf(this)] = t;
                t.children = children;
                foreach (var c in children) c._parent = t;
                children = new List<Transform>();
                _parent = null;
            }
        }

        public Transform parent { get { return _parent; } set { SetParent(value, true); } }
        public Transform root { get { var t = this; while (!(t._parent is null)) t = t._parent; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p is null == false && p.destroyed) p = null;
            var world = position;
            if (!(_parent is null)) _parent.children.Remove(this);
            _parent = p;
            if (!(p is null)) p.children.Add(this);
            if (worldPositionStays) position = world;
        }

        // positions go through the parents' scales and z rotations
        public Vector3 position
        {
            get { return _parent is null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent is null ? value : _parent.InverseTransformPoint(value); }
        }
        public Vector3 TransformPoint(Vector3 p)
        {
            var s = new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            s = Quaternion.Euler(localEulerAngles) * s;
            s += localPosition;
            return _parent is null ? s : _parent.TransformPoint(s);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (!(_parent is null)) p = _parent.InverseTransformPoint(p);
            p = Quaternion.Inverse(Quaternion.Euler(localEulerAngles)) * (p - localPosition);
            return new Vector3(Div(p.x, localScale.x), Div(p.y, localScale.y), Div(p.z, localScale.z));
        }
        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public Vector3 eulerAngles
        {
            get { return _parent is null ? localEulerAngles : _parent.eulerAngles + localEulerAngles; }
            set { localEulerAngles = _parent is null ? value : value - _parent.eulerAngles; }
        }
        public Vector3 lossyScale { get { var s = _parent is null ? Vector3.one : _parent.lossyScale; return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z); } }


        // children are listed first, so moving them during the loop is safe
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// This is localPosition whatever the anchors and pivot, where Unity measures it from the
        /// anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
    }
}
