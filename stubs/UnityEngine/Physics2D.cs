// Stand-in for Unity's 2D physics, plain: gravity and forces move bodies, bodies stop against the
// non-trigger colliders of objects without a body, and trigger boxes send OnTriggerExit2D.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Moves each Rigidbody2D once a frame in Step, using the frame's delta time rather than
    /// Unity's fixed physics step. It moves x first and then y, stopping at the box bounds of
    /// non-trigger colliders on objects without a body. Circles are tested as their bounding
    /// squares, and rotation is ignored. Only OnTriggerExit2D is sent, where Unity also sends
    /// trigger enter and stay messages and collision messages. The material keeps only friction.
    /// </summary>
    public class PhysicsMaterial2D : Object
    {
        public float friction = 0.4f;
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1f;
        public float gravityScale = 1f;
        public Vector2 velocity;
        /// <summary>A force acts for one physics step of 0.02 s.</summary>
        public void AddForce(Vector2 force) { velocity += force * (0.02f / mass); }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        public PhysicsMaterial2D sharedMaterial;
        internal HashSet<Collider2D> inside = new HashSet<Collider2D>();
        internal override void CloneFixup() { inside = new HashSet<Collider2D>(); }
        internal virtual Rect Bounds(Vector2 at) { return new Rect(at.x, at.y, 0, 0); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 center;
        internal override Rect Bounds(Vector2 at)
        {
            var s = transform.lossyScale;
            float w = Mathf.Abs(size.x * s.x), h = Mathf.Abs(size.y * s.y);
            return new Rect(at.x + center.x * s.x - w / 2, at.y + center.y * s.y - h / 2, w, h);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal float WorldRadius { get { var s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
        internal override Rect Bounds(Vector2 at) { var r = WorldRadius; return new Rect(at.x - r, at.y - r, r * 2, r * 2); }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        static bool Overlap(Rect a, Rect b) { return a.xMin < b.xMax && b.xMin < a.xMax && a.yMin < b.yMax && b.yMin < a.yMax; }

        internal static void Step(float dt)
        {
            var bodies = Object.FindObjectsOfType<Rigidbody2D>();
            if (dt <= 0 || bodies.Length == 0) return;  // triggers only watch bodies
            var all = Object.FindObjectsOfType<Collider2D>();
            var walls = all.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() == null)
                .Select(c => c.Bounds(c.transform.position)).ToArray();
            foreach (var body in bodies)
            {
                var col = body.GetComponent<Collider2D>();
                body.velocity += gravity * body.gravityScale * dt;
                Vector2 pos = body.transform.position;
                bool solid = col != null && !col.isTrigger;
                if (solid)
                    foreach (var w in walls)  // a wall that moved into the body lifts it onto its top
                    {
                        var b = col.Bounds(pos);
                        if (Overlap(b, w)) pos.y = w.yMax + (pos.y - b.yMin);
                    }
                var nx = new Vector2(pos.x + body.velocity.x * dt, pos.y);
                if (solid && walls.Any(w => Overlap(col.Bounds(nx), w))) { nx = pos; body.velocity.x = 0; }
                var ny = new Vector2(nx.x, nx.y + body.velocity.y * dt);
                if (solid && walls.Any(w => Overlap(col.Bounds(ny), w)))
                {
                    ny = nx;
                    body.velocity.y = 0;
                    float f = col.sharedMaterial != null ? col.sharedMaterial.friction : 0.4f;
                    body.velocity.x *= Mathf.Clamp01(1f - f * 10f * dt);
                }
                var p = body.transform.position;
                body.transform.position = new Vector3(ny.x, ny.y, p.z);
            }
            foreach (var trigger in all.Where(c => c.isTrigger && !c.destroyed))
            {
                var area = trigger.Bounds(trigger.transform.position);
                foreach (var other in all)
                {
                    if (other == trigger || other.destroyed || other.GetComponent<Rigidbody2D>() == null) continue;
                    bool inNow = Overlap(other.Bounds(other.transform.position), area);
                    if (inNow) trigger.inside.Add(other);
                    else if (trigger.inside.Remove(other)) trigger.gameObject.SendMessage("OnTriggerExit2D", other);
                }
            }
        }
    }
}
