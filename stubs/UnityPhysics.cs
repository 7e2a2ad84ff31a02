// Stand-in for Unity's physics, not PhysX: every collider is a box of BoxCollider.size around its
// transform's position, with no rotation; bodies move by their velocity and are never pushed apart.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        private static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        private static List<BoxCollider> Colliders() => Object.FindObjectsOfType<BoxCollider>().Where(c => c.enabled).ToList();

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Colliders().Where(c => Gap(c, position, Vector3.zero).magnitude <= radius).ToArray();

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents) =>
            Colliders().Where(c => Gap(c, center, halfExtents).magnitude == 0).ToArray();

        /// <summary>
        /// How far the collider lies outside a box of the given half extents, on each axis.
        /// </summary>
        private static Vector3 Gap(BoxCollider collider, Vector3 center, Vector3 halfExtents)
        {
            var d = collider.transform.position - center;
            var reach = halfExtents + collider.size * 0.5f;
            return new Vector3(Math.Max(Math.Abs(d.x) - reach.x, 0), Math.Max(Math.Abs(d.y) - reach.y, 0), Math.Max(Math.Abs(d.z) - reach.z, 0));
        }

        /// <summary>
        /// Moves the bodies, then sends the enter messages of the pairs that begin to touch and the
        /// exit messages of the pairs that part. A pair with a disabled or inactive side is dropped
        /// silently.
        /// </summary>
        internal static void Simulate()
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
            {
                if (body.useGravity)
                {
                    body.velocity = body.velocity + new Vector3(0, -9.81f, 0) * Time.deltaTime;
                }
                body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
            }
            var colliders = Colliders();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (Gap(colliders[i], colliders[j].transform.position, colliders[j].size * 0.5f).magnitude == 0)
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach (var (a, b) in now.Except(touching).ToList())
            {
                Send(a, b, a.isTrigger || b.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter");
            }
            foreach (var (a, b) in touching.Except(now).Where(p => colliders.Contains(p.Item1) && colliders.Contains(p.Item2)).ToList())
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, b, "OnTriggerExit");
                }
            }
            touching = now;
        }

        private static void Send(BoxCollider a, BoxCollider b, string message)
        {
            var trigger = message != "OnCollisionEnter";
            a.gameObject.SendMessage(message, trigger ? (object)b : new Collision { gameObject = b.gameObject });
            b.gameObject.SendMessage(message, trigger ? (object)a : new Collision { gameObject = a.gameObject });
        }
    }
}
