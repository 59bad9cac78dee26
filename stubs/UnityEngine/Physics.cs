// Stand-in for the Unity engine (UnityEngine): physics. Colliders are boxes aligned on the world
// axes (a sphere is its bounding box); each fixed step moves the rigidbodies by their velocity (less their drag),
// then sends OnTriggerEnter/Exit or OnCollisionEnter/Exit to both objects of each pair, one with
// a rigidbody, that starts or stops overlapping. Bodies are not pushed apart.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }

    /// <summary>What OnCollisionEnter receives: the other object and the contact points.</summary>
    public partial class Collision
    {
        internal readonly List<ContactPoint> m_Contacts = new List<ContactPoint>();

        public int contactCount => m_Contacts.Count;
        public ContactPoint[] contacts => m_Contacts.ToArray();
        public ContactPoint GetContact(int index) => m_Contacts[index];
    }

    public abstract partial class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        /// <summary>Half the world size along each axis.</summary>
        internal abstract Vector3 Extents { get; }
    }

    public partial class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 Extents => Vector3.Scale(size, transform.lossyScale) / 2f;
    }

    public partial class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override Vector3 Extents
        {
            get
            {
                var scale = transform.lossyScale;
                return Vector3.one * (radius * Mathf.Max(scale.x, Mathf.Max(scale.y, scale.z)));
            }
        }
    }

    public partial class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float drag;

        static Rigidbody() => PlayerLoop.AddHook(LoopPhase.Fixed, Physics.Simulate);
    }

    public static partial class Physics
    {
        private static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        internal static void Simulate()
        {
            var objects = SceneManager.AllLiveGameObjects().Where(g => g.activeInHierarchy).ToList();
            foreach (var body in objects.SelectMany(g => g.GetComponents<Rigidbody>()).Where(b => !b.isKinematic))
            {
                if (body.useGravity) body.velocity += new Vector3(0f, -9.81f, 0f) * Time.fixedDeltaTime;
                body.velocity *= Mathf.Clamp01(1f - body.drag * Time.fixedDeltaTime);
                body.transform.position += body.velocity * Time.fixedDeltaTime;
            }
            var colliders = objects.SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToList();
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Both without a body, or two parts of one body, do not meet.
                    if (a.GetComponentInParent<Rigidbody>() == b.GetComponentInParent<Rigidbody>() || !Overlap(a, b, out var contact)) continue;
                    touching.Add((a, b));
                    if (!s_Touching.Contains((a, b))) Send(a, b, "Enter", contact);
                }
            foreach (var (a, b) in s_Touching)
                if (!touching.Contains((a, b)) && colliders.Contains(a) && colliders.Contains(b)) Send(a, b, "Exit", null);
            s_Touching = touching;
        }

        /// <summary>The contact is the middle of the overlap; its normal points from b to a along the shallowest axis.</summary>
        private static bool Overlap(Collider a, Collider b, out ContactPoint contact)
        {
            Vector3 ca = a.transform.TransformPoint(a.center), cb = b.transform.TransformPoint(b.center);
            Vector3 min = Vector3.Max(ca - a.Extents, cb - b.Extents), max = Vector3.Min(ca + a.Extents, cb + b.Extents);
            contact = default;
            if (min.x > max.x || min.y > max.y || min.z > max.z) return false;
            Vector3 depth = max - min, normal = Vector3.zero;
            int axis = depth.x <= depth.y && depth.x <= depth.z ? 0 : depth.y <= depth.z ? 1 : 2;
            normal[axis] = Mathf.Sign(ca[axis] - cb[axis]);
            contact = new ContactPoint { point = (min + max) / 2f, normal = normal };
            return true;
        }

        private static void Send(Collider a, Collider b, string phase, ContactPoint? contact)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            foreach (var (self, other, sign) in new[] { (a, b, 1f), (b, a, -1f) })
            {
                object argument = other;
                if (!trigger)
                {
                    var collision = new Collision();
                    if (contact is ContactPoint c) collision.m_Contacts.Add(new ContactPoint { point = c.point, normal = c.normal * sign });
                    argument = collision;
                }
                foreach (var behaviour in self.GetComponents<MonoBehaviour>())
                    PlayerLoop.SendMessage(behaviour, (trigger ? "OnTrigger" : "OnCollision") + phase, argument);
            }
        }
    }
}
