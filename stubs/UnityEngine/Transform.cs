// Stand-in for Unity's Transform: a position, scale and rotation in a parent chain.
// World position = parent's world position + parent's world scale x local position; the
// rotation is kept but moves nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Vector3 local;
        private Vector3 scale = Vector3.one;
        private Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 eulerAngles;

        public Vector3 localPosition
        {
            get { return local; }
            set { local = value; }
        }

        public Vector3 localScale
        {
            get { return scale; }
            set { scale = value; }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? local : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, local); }
            set
            {
                if (parentTransform == null)
                {
                    local = value;
                    return;
                }
                Vector3 offset = value - parentTransform.position;
                Vector3 s = parentTransform.lossyScale;
                local = new Vector3(s.x == 0 ? 0 : offset.x / s.x, s.y == 0 ? 0 : offset.y / s.y, s.z == 0 ? 0 : offset.z / s.z);
            }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                bool before = gameObject.activeInHierarchy;
                Vector3 world = position;
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                position = world;
                if (before != gameObject.activeInHierarchy)
                {
                    Engine.ActiveChanged(gameObject, !before);
                }
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string childName)
        {
            // This searches only direct children by exact name, whereas Unity's Find also follows
            // a path of names joined by '/'.
            foreach (Transform child in children)
            {
                if (child.name == childName && !child.destroyed)
                {
                    return child;
                }
            }
            return null;
        }

        public Transform FindChild(string childName)
        {
            return Find(childName);
        }
    }
}
