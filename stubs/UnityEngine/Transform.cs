// Stand-in for UnityEngine's Transform and RectTransform (the engine is not here): the place of a
// GameObject in the hierarchy (parent, ordered children) and its local position, rotation and scale,
// from which world values are computed. Every GameObject's transform is a RectTransform.
using System.Collections;
using System.Collections.Generic;
using EngineStandIn;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();

        [SerializeField]
        private Vector3 localPositionValue;
        [SerializeField]
        private Quaternion localRotationValue = Quaternion.identity;
        [SerializeField]
        private Vector3 localScaleValue = Vector3.one;

        internal Transform()
        {
        }

        public Vector3 localPosition
        {
            get
            { return localPositionValue; }
            set
            { localPositionValue = value; }
        }

        public Quaternion localRotation
        {
            get
            { return localRotationValue; }
            set
            { localRotationValue = value; }
        }

        public Vector3 localScale
        {
            get
            { return localScaleValue; }
            set
            { localScaleValue = value; }
        }

        public Vector3 position
        {
            get
            { return parentValue == null ? localPositionValue : parentValue.TransformPoint(localPositionValue); }
            set
            { localPositionValue = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }

        /// <summary>
        /// This is internal in this stub, whereas Unity's Transform.rotation is public. Root,
        /// lossyScale, IsChildOf, TransformPoint and InverseTransformPoint are likewise internal
        /// here but public in Unity.
        /// </summary>
        internal Quaternion rotation
        {
            get
            { return parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue; }
            set
            { localRotationValue = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get
            { return rotation.eulerAngles; }
            set
            { rotation = Quaternion.Euler(value); }
        }

        internal Vector3 lossyScale
        {
            get
            { return parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue); }
        }

        public Transform parent
        {
            get
            { return parentValue; }
            set
            { SetParent(value, true); }
        }

        internal Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentValue != null)
                {
                    t = t.parentValue;
                }
                return t;
            }
        }

        public int childCount
        {
            get
            { return children.Count; }
        }

        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException from the list here, where Unity
        /// throws a UnityException for a child out of bounds.
        /// </summary>
        public Transform GetChild(int index)
        {
            return children[index];
        }

        internal bool IsChildOf(Transform parent)
        {
            for (Transform t = this; t != null; t = t.parentValue)
            {
                if (t == (object)parent)
                {
                    return true;
                }
            }
            return false;
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            Engine.Reparent(this, parent);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = parentValue == null ? Vector3.one : parentValue.lossyScale;
                localScaleValue = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotationValue = localRotationValue * Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle));
        }

        internal Vector3 TransformPoint(Vector3 point)
        {
            Vector3 local = localPositionValue + localRotationValue * Vector3.Scale(localScaleValue, point);
            return parentValue == null ? local : parentValue.TransformPoint(local);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 inParent = parentValue == null ? point : parentValue.InverseTransformPoint(point);
            Vector3 unrotated = Quaternion.Inverse(localRotationValue) * (inParent - localPositionValue);
            return new Vector3(Divide(unrotated.x, localScaleValue.x), Divide(unrotated.y, localScaleValue.y), Divide(unrotated.z, localScaleValue.z));
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        private static float Divide(float value, float by)
        {
            return by == 0f ? 0f : value / by;
        }
    }

    public sealed class RectTransform : Transform
    {
        [SerializeField]
        private Vector2 sizeDeltaValue = new Vector2(100f, 100f);

        /// <summary>Kept as the x and y of localPosition (anchors are not laid out here).</summary>
        public Vector2 anchoredPosition
        {
            get
            { return localPosition; }
            set
            { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector2 sizeDelta
        {
            get
            { return sizeDeltaValue; }
            set
            { sizeDeltaValue = value; }
        }
    }
}
