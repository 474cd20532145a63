// Stand-in for Unity's Transform: a parent chain of local position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> _children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent => _parent;

        public Transform root => _parent == null ? this : _parent.root;

        public int childCount => _children.Count;

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            return Divide(Quaternion.Inverse(rotation) * (point - position), lossyScale);
        }

        internal static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        /// <summary>
        /// Keeps the world position, rotation and scale, as Unity's SetParent does by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            var worldPosition = position;
            var worldRotation = rotation;
            var worldScale = lossyScale;
            _SetParent(newParent);
            position = worldPosition;
            rotation = worldRotation;
            localScale = _parent == null ? worldScale : Divide(worldScale, _parent.lossyScale);
            gameObject.Refresh();
        }

        internal void _SetParent(Transform newParent)
        {
            _parent?._children.Remove(this);
            _parent = newParent;
            newParent?._children.Add(this);
        }

        /// <summary>
        /// Finds a child by name, or by a path of names ("a/b"), active or not.
        /// </summary>
        public Transform Find(string childName)
        {
            var names = childName.Split('/', 2);
            var child = _children.Find(c => c.gameObject.name == names[0]);
            return names.Length == 1 || child == null ? child : child.Find(names[1]);
        }

        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here; Unity throws
        /// UnityException instead.
        /// </summary>
        public Transform GetChild(int index)
        {
            return _children[index];
        }

        public void Rotate(Vector3 axis, float angle)
        {
            localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        }
    }
}
