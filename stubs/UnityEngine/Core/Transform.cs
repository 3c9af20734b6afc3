// Stand-in for UnityEngine.Transform: the hierarchy and real position/rotation/scale math; nothing is drawn.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Position, rotation and scale of a GameObject relative to its parent, and the list of its children.
    /// Enumerating a Transform gives its children.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        /// <summary>The children in sibling order.</summary>
        internal readonly List<Transform> Children = new List<Transform>();

        private Transform _parent;
        private Vector3 _localPosition;
        private Quaternion _localRotation = Quaternion.identity;
        private Vector3 _localScale = Vector3.one;

        /// <summary>Position relative to the parent.</summary>
        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        /// <summary>Rotation relative to the parent.</summary>
        public Quaternion localRotation
        {
            get { return _localRotation; }
            set { _localRotation = value; }
        }

        /// <summary>Scale relative to the parent.</summary>
        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        /// <summary>Position in world space.</summary>
        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        /// <summary>Rotation in world space.</summary>
        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        /// <summary>World rotation as Euler angles in degrees.</summary>
        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>Local rotation as Euler angles in degrees.</summary>
        public Vector3 localEulerAngles
        {
            get { return _localRotation.eulerAngles; }
            set { _localRotation = Quaternion.Euler(value); }
        }

        /// <summary>World scale, the product of the local scales up the chain (rotation skew ignored).</summary>
        public Vector3 lossyScale
        {
            get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
        }

        /// <summary>The object's up axis in world space.</summary>
        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        /// <summary>The object's forward axis in world space.</summary>
        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        /// <summary>The parent, or null at the top; setting it keeps the world position.</summary>
        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        /// <summary>The topmost transform of the hierarchy.</summary>
        public Transform root
        {
            get { return _parent == null ? this : _parent.root; }
        }

        /// <summary>Number of direct children.</summary>
        public int childCount
        {
            get { return Children.Count; }
        }

        /// <summary>Moves this transform under a new parent (null for the top), keeping the world pose when asked.</summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if ((object)newParent != null && newParent.IsDestroyed)
            {
                newParent = null;
            }
            for (Transform t = newParent; t != null; t = t._parent)
            {
                if (t == this)
                {
                    return;
                }
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            if (_parent != null)
            {
                _parent.Children.Remove(this);
            }
            _parent = newParent;
            if (newParent != null)
            {
                newParent.Children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
                _localScale = new Vector3(Div(worldScale.x, parentScale.x), Div(worldScale.y, parentScale.y), Div(worldScale.z, parentScale.z));
            }
            if (newParent != null && newParent.Owner.IsAsset && !Owner.IsAsset)
            {
                Engine.MakeAsset(Owner);
            }
            Engine.RefreshTree(Owner);
        }

        /// <summary>The direct child at the index.</summary>
        public Transform GetChild(int index)
        {
            return Children[index];
        }

        /// <summary>The child with the name, or for a path "a/b" the descendant along it; null when missing.</summary>
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.Children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        /// <summary>Old name of Find.</summary>
        public Transform FindChild(string n)
        {
            return Find(n);
        }

        /// <summary>Position among the parent's children.</summary>
        public int GetSiblingIndex()
        {
            return _parent == null ? 0 : _parent.Children.IndexOf(this);
        }

        /// <summary>Moves this transform to the given position among its siblings.</summary>
        public void SetSiblingIndex(int index)
        {
            if (_parent == null)
            {
                return;
            }
            List<Transform> siblings = _parent.Children;
            siblings.Remove(this);
            siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), this);
        }

        /// <summary>Moves this transform to the front of its siblings.</summary>
        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        /// <summary>Moves this transform to the end of its siblings (drawn last in UI).</summary>
        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        /// <summary>Turns a point from this transform's local space into world space.</summary>
        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = _localPosition + _localRotation * Vector3.Scale(_localScale, point);
            return _parent == null ? p : _parent.TransformPoint(p);
        }

        /// <summary>Turns a world point into this transform's local space.</summary>
        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = _parent == null ? point : _parent.InverseTransformPoint(point);
            p = Quaternion.Inverse(_localRotation) * (p - _localPosition);
            return new Vector3(Div(p.x, _localScale.x), Div(p.y, _localScale.y), Div(p.z, _localScale.z));
        }

        /// <summary>Turns the transform so its forward axis points at the target, keeping world up.</summary>
        public void LookAt(Transform target)
        {
            Vector3 direction = target.position - position;
            if (direction.sqrMagnitude > 0f)
            {
                rotation = Quaternion.LookRotation(direction);
            }
        }

        /// <summary>Enumerates the direct children.</summary>
        public IEnumerator GetEnumerator()
        {
            return Children.ToArray().GetEnumerator();
        }

        /// <summary>Replaces this Transform on its GameObject by a RectTransform with the same pose and hierarchy.</summary>
        internal void BecomeRect()
        {
            RectTransform rect = new RectTransform();
            rect.Owner = Owner;
            rect._parent = _parent;
            rect._localPosition = _localPosition;
            rect._localRotation = _localRotation;
            rect._localScale = _localScale;
            rect.Children.AddRange(Children);
            foreach (Transform child in Children)
            {
                child._parent = rect;
            }
            if (_parent != null)
            {
                _parent.Children[_parent.Children.IndexOf(this)] = rect;
            }
            Owner.Components[0] = rect;
            Children.Clear();
            _parent = null;
            IsDestroyed = true;
        }

        /// <summary>Copies pose (not hierarchy) from another transform; used when cloning.</summary>
        internal virtual void CopyPose(Transform other)
        {
            _localPosition = other._localPosition;
            _localRotation = other._localRotation;
            _localScale = other._localScale;
        }

        /// <summary>Takes this transform out of its parent without any lifecycle work; used when destroying.</summary>
        internal void SetParentQuiet(Transform newParent)
        {
            if (_parent != null)
            {
                _parent.Children.Remove(this);
            }
            _parent = newParent;
            if (newParent != null)
            {
                newParent.Children.Add(this);
            }
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }
    }
}
