// Stand-in for Unity's 2D physics (not a physics engine): bodies move by their velocity, colliders
// are circles or axis-aligned boxes. While two colliders overlap, a body that moves toward the other
// has its velocity reflected on every step of the contact; a new overlap also sends
// OnCollisionEnter2D to both objects, once per contact. No gravity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public bool isKinematic;
        internal Vector2 force;

        public void AddForce(Vector2 f) => force += f;
    }

    public class Collider2D : Behaviour
    {
        /// <summary>The radius at the object's scale, or -1 for a box.</summary>
        internal virtual float Radius() => -1;
        /// <summary>Half the box's size at the object's scale.</summary>
        internal virtual Vector2 Half() => Vector2.zero;

        internal bool Contains(Vector2 p)
        {
            Vector2 d = p - (Vector2)transform.position;
            return Radius() >= 0 ? d.magnitude <= Radius() : Mathf.Abs(d.x) <= Half().x && Mathf.Abs(d.y) <= Half().y;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Radius() => radius * Mathf.Max(Mathf.Abs(transform.localScale.x), Mathf.Abs(transform.localScale.y));
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Half() => new Vector2(size.x * Mathf.Abs(transform.localScale.x), size.y * Mathf.Abs(transform.localScale.y)) * 0.5f;
    }

    /// <summary>Stands in as its bounding box.</summary>
    public class PolygonCollider2D : BoxCollider2D { }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class LayerMask
    {
        static readonly string[] names = { "Default", "", "", "", "", "", "", "", "Wall", "Tama", "Laser" };
        public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";
        public static int NameToLayer(string name) => System.Array.IndexOf(names, name);
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D OverlapPoint(Vector2 point) => Colliders().FirstOrDefault(c => c.Contains(point));

        /// <summary>Hits the collider the ray starts inside, the one case the scripts use.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D { collider = OverlapPoint(origin) };

        static List<Collider2D> Colliders() => Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToList();

        internal static void Step()
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>().Where(b => !b.isKinematic))
            {
                body.velocity += body.force / body.mass * Time.deltaTime;
                body.force = Vector2.zero;
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }
            List<Collider2D> colliders = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ba = a.GetComponent<Rigidbody2D>(), bb = b.GetComponent<Rigidbody2D>();
                    bool moving = (ba != null && !ba.isKinematic) || (bb != null && !bb.isKinematic);
                    // Layers take no part in this pairing here, unlike Unity, which skips pairs
                    // whose layers are unchecked in its layer collision matrix.
                    if (a.gameObject == b.gameObject || !moving || !Touch(a, b, out Vector2 n)) continue;
                    now.Add((a, b));
                    Bounce(ba, n);
                    Bounce(bb, -n);
                    if (!touching.Contains((a, b))) entered.Add((a, b));
                }
            }
            touching = now;
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                if (a.gone || b.gone) continue;
                a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = b });
                b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = a });
            }
        }

        static void Bounce(Rigidbody2D body, Vector2 n)
        {
            if (body == null || body.isKinematic) return;
            float dot = Vector2.Dot(body.velocity, n);
            // The full normal part of the velocity is reversed here, as with a bounciness of 1,
            // whereas Unity's default physics material has a bounciness of 0.
            if (dot < 0) body.velocity -= n * (2 * dot);
        }

        /// <summary>Whether a and b overlap, with the contact normal pointing from b to a (zero for equal centres).</summary>
        static bool Touch(Collider2D a, Collider2D b, out Vector2 n)
        {
            Vector2 d = (Vector2)a.transform.position - (Vector2)b.transform.position;
            float ra = a.Radius(), rb = b.Radius();
            n = Vector2.zero;
            if (ra < 0 && rb >= 0)
            {
                bool hit = Touch(b, a, out n);
                n = -n;
                return hit;
            }
            if (rb >= 0)
            {
                n = d.normalized;
                return d.magnitude < ra + rb;
            }
            Vector2 reach = b.Half();
            if (ra >= 0)
            {
                Vector2 outside = d - new Vector2(Mathf.Clamp(d.x, -reach.x, reach.x), Mathf.Clamp(d.y, -reach.y, reach.y));
                if (outside.magnitude >= ra) return false;
                n = outside != Vector2.zero ? outside.normalized : Side(d, reach);
                return true;
            }
            reach += a.Half();
            if (Mathf.Abs(d.x) >= reach.x || Mathf.Abs(d.y) >= reach.y) return false;
            n = Side(d, reach);
            return true;
        }

        static Vector2 Side(Vector2 d, Vector2 reach)
        {
            if (d == Vector2.zero) return Vector2.zero;
            return reach.x - Mathf.Abs(d.x) < reach.y - Mathf.Abs(d.y) ? new Vector2(Mathf.Sign(d.x), 0) : new Vector2(0, Mathf.Sign(d.y));
        }
    }
}
