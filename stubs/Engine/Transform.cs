// Stand-in for the Unity engine (UnityEngine): a 2D transform, with position, z rotation and scale,
// local and world.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        [SerializeField] Vector3 localPos;
        [SerializeField] internal float localAngle;
        [SerializeField] Vector3 localScl = new Vector3(1, 1, 1);

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        public Vector3 position
        {
            get { return parentT == null ? localPos : parentT.WorldPoint(localPos); }
            set { localPos = parentT == null ? value : parentT.LocalPoint(value); }
        }

        public Quaternion rotation
        {
            get { return new Quaternion(worldAngle); }
            set { localAngle = value.degrees - (parentT == null ? 0 : parentT.worldAngle); }
        }

        public Quaternion localRotation { get { return new Quaternion(localAngle); } set { localAngle = value.degrees; } }

        public Vector3 localEulerAngles { get { return new Vector3(0, 0, localAngle); } set { localAngle = value.z; } }

        public Transform parent { get { return parentT; } set { SetParent(value); } }

        internal Transform root { get { return parentT == null ? this : parentT.root; } }

        internal float worldAngle { get { return localAngle + (parentT == null ? 0 : parentT.worldAngle); } }

        internal Vector3 lossyScale
        {
            get
            {
                if (parentT == null) return localScl;
                Vector3 p = parentT.lossyScale;
                return new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z);
            }
        }

        // A point in this transform's local space, in world space.
        internal Vector3 WorldPoint(Vector3 p)
        {
            Vector3 q = localPos + Turn(new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z), localAngle);
            return parentT == null ? q : parentT.WorldPoint(q);
        }

        internal Vector3 LocalPoint(Vector3 world)
        {
            Vector3 q = Turn((parentT == null ? world : parentT.LocalPoint(world)) - localPos, -localAngle);
            return new Vector3(Divide(q.x, localScl.x), Divide(q.y, localScl.y), Divide(q.z, localScl.z));
        }

        static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }

        internal static Vector3 Turn(Vector3 v, float degrees)
        {
            double r = degrees * System.Math.PI / 180;
            float c = (float)System.Math.Cos(r), s = (float)System.Math.Sin(r);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform newParent, bool keepWorld)
        {
            Vector3 worldPos = position, worldScale = lossyScale;
            float angle = worldAngle;
            bool was = gameObject.activeInHierarchy;
            if (parentT != null) parentT.children.Remove(this);
            parentT = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (keepWorld)
            {
                position = worldPos;
                localAngle = angle - (newParent == null ? 0 : newParent.worldAngle);
                Vector3 p = newParent == null ? new Vector3(1, 1, 1) : newParent.lossyScale;
                localScl = new Vector3(Divide(worldScale.x, p.x), Divide(worldScale.y, p.y), Divide(worldScale.z, p.z));
            }
            Host.ActivityChanged(gameObject, was);
        }

        // Self space, world units.
        public void Translate(Vector3 translation) { position = position + Turn(translation, worldAngle); }

        /// <summary>
        /// Only zAngle is applied; Unity would also turn by the x and y angles in 3D.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) { localAngle += zAngle; }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            // Only the sign of axis.z is used, turning about the z axis through point; Unity turns
            // about the full axis, in any direction.
            float turn = axis.z >= 0 ? angle : -angle;
            position = point + Turn(position - point, turn);
            localAngle += turn;
        }

        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
    }
}
