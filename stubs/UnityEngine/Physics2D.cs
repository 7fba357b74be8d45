// Stand-in for the engine's 2D physics (UnityEngine): axis-aligned boxes, bodies that keep the velocity
// the game sets, and box casts. No motion is integrated.
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(BoxCollider2D other) =>
            Math.Abs(transform.position.x - other.transform.position.x) * 2 < size.x + other.size.x
            && Math.Abs(transform.position.y - other.transform.position.y) * 2 < size.y + other.size.y;
    }

    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;

        /// <summary>An impulse on a body of mass 1 adds to its velocity.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>Sweeps the box along the direction by the distance; the first active box on a masked layer is hit.</summary>
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            float length = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y);
            foreach (var box in Engine.Active<BoxCollider2D>())
            {
                if ((layerMask & (1 << box.gameObject.layer)) == 0) continue;
                float enter = 0, exit = distance;
                // The cast box hits where its centre enters the other box grown by half the cast box.
                if (Slab(origin.x, direction.x / length, box.transform.position.x, (box.size.x + size.x) / 2, ref enter, ref exit)
                    && Slab(origin.y, direction.y / length, box.transform.position.y, (box.size.y + size.y) / 2, ref enter, ref exit)
                    && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = box;
                }
            }
            return hit;
        }

        static bool Slab(float origin, float direction, float centre, float half, ref float enter, ref float exit)
        {
            if (Math.Abs(direction) < 1e-6f) return Math.Abs(origin - centre) < half;
            float near = (centre - half - origin) / direction, far = (centre + half - origin) / direction;
            enter = Math.Max(enter, Math.Min(near, far));
            exit = Math.Min(exit, Math.Max(near, far));
            return enter <= exit;
        }
    }
}
