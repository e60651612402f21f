// Stand-in for the Unity engine (UnityEngine): 2D bodies and trigger colliders. A body moves its
// object every fixed step, with no gravity; colliders are tested for overlap in world space.
using System;

namespace UnityEngine
{
    public enum ForceMode2D { Force }

    public sealed class Rigidbody2D : Component
    {
        Vector2 force;

        public Vector2 velocity { get; set; }

        // Force over a mass of 1.
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            // The mode argument is ignored. Forces pile up until the next Step, which applies them
            // for that one step and then clears them, as Unity does for ForceMode2D.Force on a
            // body of mass 1.
            this.force = new Vector2(this.force.x + force.x, this.force.y + force.y);
        }

        internal void Step(float dt)
        {
            velocity = new Vector2(velocity.x + force.x * dt, velocity.y + force.y * dt);
            force = new Vector2(0, 0);
            transform.position = transform.position + (Vector3)(velocity * dt);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Rigidbody2D AttachedBody()
        {
            for (Transform t = transform; t != null; t = t.parentT)
            {
                Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                if (body != null) return body;
            }
            return null;
        }

        internal Vector3 Center { get { return transform.WorldPoint(offset); } }

        internal static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
            {
                Vector3 d = ca.Center - cb.Center;
                float r = ca.WorldRadius + cb.WorldRadius;
                return d.x * d.x + d.y * d.y <= r * r;
            }
            if (a is CircleCollider2D c1 && b is BoxCollider2D b1) return CircleBox(c1, b1);
            if (a is BoxCollider2D b2 && b is CircleCollider2D c2) return CircleBox(c2, b2);
            if (a is BoxCollider2D x && b is BoxCollider2D y) return Separated(x, y) == false && Separated(y, x) == false;
            return false;
        }

        static bool CircleBox(CircleCollider2D c, BoxCollider2D b)
        {
            Vector3 d = Transform.Turn(c.Center - b.Center, -b.transform.worldAngle);
            Vector2 half = b.Half;
            float px = Math.Max(-half.x, Math.Min(half.x, d.x)), py = Math.Max(-half.y, Math.Min(half.y, d.y));
            float r = c.WorldRadius;
            return (d.x - px) * (d.x - px) + (d.y - py) * (d.y - py) <= r * r;
        }

        // Whether one of a's axes separates the two boxes.
        static bool Separated(BoxCollider2D a, BoxCollider2D b)
        {
            Vector2 ha = a.Half, hb = b.Half;
            float angle = b.transform.worldAngle - a.transform.worldAngle;
            Vector3 d = Transform.Turn(b.Center - a.Center, -a.transform.worldAngle);
            Vector3 ux = Transform.Turn(new Vector3(hb.x, 0, 0), angle), uy = Transform.Turn(new Vector3(0, hb.y, 0), angle);
            float reachX = Math.Abs(ux.x) + Math.Abs(uy.x), reachY = Math.Abs(ux.y) + Math.Abs(uy.y);
            return Math.Abs(d.x) > ha.x + reachX || Math.Abs(d.y) > ha.y + reachY;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal Vector2 Half
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }
    }
}
