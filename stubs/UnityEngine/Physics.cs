// Stand-in for the Unity engine's physics (not rebuilt): sphere colliders only, and a Rigidbody of
// mass 1 without gravity that moves by its forces each fixed step of 0.02 s.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        Vector3 force;

        public void AddForce(Vector3 force) => this.force += force;
        public void AddRelativeForce(float x, float y, float z) => force += transform.rotation * new Vector3(x, y, z);

        internal void Step()
        {
            if (!isKinematic)
            {
                velocity += force * 0.02f;
                transform.position += velocity * 0.02f;
            }
            force = Vector3.zero;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        /// <summary>
        /// Unity gives the hit Rigidbody's transform when the collider has one; this stub always
        /// gives the collider's own transform.
        /// </summary>
        public Transform transform => collider.transform;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics
    {
        static IEnumerable<SphereCollider> Colliders(int layerMask) =>
            PlayerLoop.objects.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0)
                .SelectMany(g => g.GetComponents<SphereCollider>());

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            // The mask ~0 tests every layer, including Ignore Raycast, which Unity's Linecast
            // leaves out by default.
            RaycastHit[] hits = RaycastAll(start, end - start, (end - start).magnitude, ~0);
            hitInfo = hits.OrderBy(h => h.distance).FirstOrDefault();
            return hits.Length > 0;
        }

        /// <summary>Every sphere the ray enters within maxDistance; one that holds the origin is not hit.</summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            Vector3 d = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (SphereCollider c in Colliders(layerMask))
            {
                Vector3 fromCenter = origin - c.transform.position;
                float b = Vector3.Dot(fromCenter, d);
                float outside = fromCenter.sqrMagnitude - c.radius * c.radius;
                float distance = -b - System.MathF.Sqrt(b * b - outside);
                if (outside > 0 && b * b >= outside && distance >= 0 && distance <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, point = origin + d * distance, distance = distance });
            }
            return hits.ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Colliders(layerMask).Where(c => (c.transform.position - position).magnitude <= radius + c.radius).ToArray<Collider>();
    }
}
