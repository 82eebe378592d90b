// Stand-in for the game engine's 2D physics (not the engine itself), written from what the game's
// scripts call: boxes without rotation, gravity and velocity, static boxes that stop bodies, trigger
// and collision messages, OverlapCircle and Linecast by layer mask. No friction, bounce or body-body
// contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal abstract (Vector2 min, Vector2 max) Bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal override (Vector2 min, Vector2 max) Bounds
        {
            get
            {
                // Uses only the object's own localScale, unlike Unity, which sizes colliders by
                // the lossy scale that includes parents.
                Vector3 p = transform.position, s = transform.localScale;
                var c = new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
                var h = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
                return (c - h, c + h);
            }
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        const float Gap = 0.01f;
        static readonly HashSet<(Collider2D, Collider2D)> triggers = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<(Rigidbody2D, Collider2D)> touching = new HashSet<(Rigidbody2D, Collider2D)>();

        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        internal static void Reset() { triggers.Clear(); touching.Clear(); }

        /// <summary>The project's layer matrix: colliders on these two layers never meet.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            // Only trigger pairs consult this set; bodies still stop at static boxes on ignored
            // layers, unlike Unity.
            ignored.Add((layer1, layer2));
            ignored.Add((layer2, layer1));
        }

        static List<Collider2D> Colliders() =>
            Engine.Live().SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.enabled).ToList();

        static bool Overlap((Vector2 min, Vector2 max) a, (Vector2 min, Vector2 max) b, float grow) =>
            a.min.x < b.max.x + grow && b.min.x < a.max.x + grow && a.min.y < b.max.y + grow && b.min.y < a.max.y + grow;

        static bool InMask(Collider2D c, int mask) => (mask & (1 << c.gameObject.layer)) != 0;

        static GameObject Root(Component c)
        {
            Transform t = c.transform;
            while (t.parent != null) t = t.parent;
            return t.gameObject;
        }

        internal static void Simulate(float dt)
        {
            List<Collider2D> all = Colliders();
            List<Collider2D> statics = all.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() == null).ToList();
            var nowTouching = new HashSet<(Rigidbody2D, Collider2D)>();
            foreach (Rigidbody2D body in Engine.Live().SelectMany(g => g.components).OfType<Rigidbody2D>().ToList())
            {
                // Gravity is a fixed 9.81 downward, not Unity's settable Physics2D.gravity.
                body.velocity.y -= 9.81f * body.gravityScale * dt;
                Collider2D box = body.gameObject.components.OfType<Collider2D>().FirstOrDefault(c => !c.isTrigger);
                for (int axis = 0; axis < 2; axis++)
                {
                    float d = (axis == 0 ? body.velocity.x : body.velocity.y) * dt;
                    Vector3 p = body.transform.position;
                    body.transform.position = axis == 0 ? new Vector3(p.x + d, p.y, p.z) : new Vector3(p.x, p.y + d, p.z);
                    if (box == null) continue;
                    foreach (Collider2D wall in statics.Where(s => Overlap(box.Bounds, s.Bounds, -0.0001f)))
                    {
                        var (b, s) = (box.Bounds, wall.Bounds);
                        p = body.transform.position;
                        float[] push = { s.min.x - b.max.x, s.max.x - b.min.x, s.min.y - b.max.y, s.max.y - b.min.y };
                        Vector2 moved = axis == 0 ? new Vector2(d, 0) : new Vector2(0, d);
                        // A move into the box stops at its face; an overlap that this move did not cause
                        // (a box grown or placed inside) goes out the shortest way.
                        int side = Overlap((b.min - moved, b.max - moved), s, -0.0001f)
                            ? Enumerable.Range(0, 4).OrderBy(i => Math.Abs(push[i])).First() : axis * 2 + (d > 0 ? 0 : 1);
                        if (side < 2)
                        {
                            body.transform.position = new Vector3(p.x + push[side], p.y, p.z);
                            body.velocity.x = 0;
                        }
                        else
                        {
                            body.transform.position = new Vector3(p.x, p.y + push[side], p.z);
                            body.velocity.y = 0;
                        }
                    }
                }
                if (box != null)
                    foreach (Collider2D s in statics.Where(s => Overlap(box.Bounds, s.Bounds, Gap))) nowTouching.Add((body, s));
            }
            // OnCollisionEnter2D is never sent, Stay comes on the first contact too, and only the
            // body's scripts hear it, unlike Unity, which sends Enter first and messages both
            // objects.
            foreach (var (body, s) in nowTouching)
                Message(body.gameObject, "OnCollisionStay2D", new Collision2D { gameObject = s.gameObject });
            foreach (var (body, s) in touching.Where(t => !nowTouching.Contains(t) && t.Item1 && t.Item2))
                Message(body.gameObject, "OnCollisionExit2D", new Collision2D { gameObject = s.gameObject });
            touching.Clear();
            touching.UnionWith(nowTouching);

            all = Colliders();
            var nowTriggers = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    // No Rigidbody2D is needed here, so two static colliders can trigger, which
                    // Unity never does, and OnTriggerExit2D is never sent.
                    if (!(a.isTrigger || b.isTrigger) || Root(a) == Root(b) || ignored.Contains((a.gameObject.layer, b.gameObject.layer)) || !Overlap(a.Bounds, b.Bounds, 0)) continue;
                    nowTriggers.Add((a, b));
                    string message = triggers.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                    if (a) Message(a.gameObject, message, b);
                    if (b) Message(b.gameObject, message, a);
                }
            triggers.Clear();
            triggers.UnionWith(nowTriggers);
        }

        static void Message(GameObject g, string name, object arg)
        {
            if (!g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Engine.Send(b, name, arg);
        }

        /// <summary>A collider on a masked layer that the circle touches, else null.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Colliders().FirstOrDefault(c =>
            {
                if (!InMask(c, layerMask)) return false;
                var (min, max) = c.Bounds;
                float dx = Mathf.Clamp(point.x, min.x, max.x) - point.x, dy = Mathf.Clamp(point.y, min.y, max.y) - point.y;
                return dx * dx + dy * dy <= radius * radius;
            });

        /// <summary>The nearest collider on a masked layer that the segment from start to end crosses.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            Collider2D best = null;
            float bestT = 2;
            foreach (Collider2D c in Colliders().Where(c => InMask(c, layerMask)))
            {
                var (min, max) = c.Bounds;
                float t0 = 0, t1 = 1;
                if (Clip(start.x, end.x - start.x, min.x, max.x, ref t0, ref t1) &&
                    Clip(start.y, end.y - start.y, min.y, max.y, ref t0, ref t1) && t0 < bestT)
                {
                    best = c;
                    bestT = t0;
                }
            }
            return new RaycastHit2D { collider = best };
        }

        static bool Clip(float from, float delta, float min, float max, ref float t0, ref float t1)
        {
            if (delta == 0) return from >= min && from <= max;
            float a = (min - from) / delta, b = (max - from) / delta;
            if (a > b) (a, b) = (b, a);
            t0 = Math.Max(t0, a);
            t1 = Math.Min(t1, b);
            return t0 <= t1;
        }
    }
}
