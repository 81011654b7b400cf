// Stand-in for the Unity engine: plain physics (Collider, BoxCollider, CharacterController,
// Rigidbody, Physics queries that hit nothing, trigger boxes) and Camera/Ray. Written for this
// project: a CharacterController stands on the top of a solid box below it (also when its body
// from foot to height crosses that top, as overlap recovery does), and a trigger box
// sends OnTriggerEnter/Stay/Exit to its own object when another collider's position enters,
// stays in or leaves it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, CollidedSides = 1, Above = 2, CollidedAbove = 2, Below = 4, CollidedBelow = 4 }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal bool Live { get { return enabled && !destroyed && !go.isPrefab && go.activeInHierarchy; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal bool ContainsLocal(Vector3 l, bool ignoreY)
        {
            Vector3 d = l - center;
            return Math.Abs(d.x) <= size.x * 0.5f && Math.Abs(d.z) <= size.z * 0.5f && (ignoreY || Math.Abs(d.y) <= size.y * 0.5f);
        }
    }

    public class CharacterController : Collider
    {
        public float height = 2f;
        public float radius = 0.5f;
        public float stepOffset = 0.3f;
        public Vector3 center;
        public CollisionFlags collisionFlags { get; private set; }
        public bool isGrounded { get { return (collisionFlags & CollisionFlags.Below) != 0; } }

        /// <summary>
        /// Only solid boxes under the foot are tested, so the Sides and Above flags are never set;
        /// Unity sweeps a capsule against every collider.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled || destroyed) return CollisionFlags.None;
            Transform t = transform;
            Vector3 footOffset = center - new Vector3(0f, height * 0.5f, 0f);
            Vector3 oldFoot = t.position + footOffset;
            Vector3 newPos = t.position + motion;
            Vector3 foot = newPos + footOffset;
            CollisionFlags flags = CollisionFlags.None;
            float bestY = float.NegativeInfinity;
            Vector3 bestFoot = foot;
            foreach (BoxCollider b in Physics.Boxes())
            {
                if (b.isTrigger || b.go == go || b.transform.IsChildOf(t)) continue;
                Transform bt = b.transform;
                Vector3 lf = bt.InverseTransformPoint(foot);
                Vector3 lo = bt.InverseTransformPoint(oldFoot);
                if (!b.ContainsLocal(lf, true)) continue;
                float top = b.center.y + b.size.y * 0.5f;
                float scale = Math.Abs(bt.lossyScale.y) > 1e-6f ? Math.Abs(bt.lossyScale.y) : 1f;
                // Lands from above or steps up; a body that still crosses the top is pushed out onto it.
                if ((lo.y < top - stepOffset / scale - 1e-4f && lf.y + height / scale < top) || lf.y > top + 1e-4f) continue;
                Vector3 onTop = bt.TransformPoint(new Vector3(lf.x, top, lf.z));
                if (onTop.y > bestY) { bestY = onTop.y; bestFoot = onTop; }
            }
            if (!float.IsNegativeInfinity(bestY))
            {
                newPos += bestFoot - foot;
                flags |= CollisionFlags.Below;
            }
            t.position = newPos;
            collisionFlags = flags;
            return flags;
        }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Nothing here moves a Rigidbody or reads freezeRotation; in Unity the physics engine
        /// simulates it.
        /// </summary>
        public bool freezeRotation;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { LayerMask m; m.value = v; return m; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        /// <summary>
        /// Always null in this stub; in Unity it is the collider that was hit.
        /// </summary>
        public Collider collider { get { return null; } }
    }

    public static class Physics
    {
        // Nothing is ever hit: the host sends OnMouseDown itself for clicks on world objects.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
        /// <summary>
        /// Ignores its arguments and never reports a hit, while Unity tests the segment against the
        /// scene's colliders on the masked layers.
        /// </summary>
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) { hitInfo = new RaycastHit(); return false; }

        static Dictionary<BoxCollider, HashSet<Collider>> inside = new Dictionary<BoxCollider, HashSet<Collider>>();

        internal static void Reset() { inside.Clear(); }

        internal static List<BoxCollider> Boxes()
        {
            List<BoxCollider> r = new List<BoxCollider>();
            foreach (GameObject g in Engine.SceneObjects())
                foreach (Component c in g.components)
                    if (c is BoxCollider && ((BoxCollider)c).Live) r.Add((BoxCollider)c);
            return r;
        }

        // Called each frame after Update and the coroutines.
        internal static void CheckTriggers()
        {
            List<Collider> all = new List<Collider>();
            foreach (GameObject g in Engine.SceneObjects())
                foreach (Component c in g.components)
                    if (c is Collider && ((Collider)c).Live) all.Add((Collider)c);
            foreach (BoxCollider gone in new List<BoxCollider>(inside.Keys))
                if (!gone.Live || !gone.isTrigger) inside.Remove(gone);
            foreach (Collider c in all)
            {
                BoxCollider box = c as BoxCollider;
                if (box == null || !box.isTrigger) continue;
                HashSet<Collider> was;
                if (!inside.TryGetValue(box, out was)) { was = new HashSet<Collider>(); inside[box] = was; }
                HashSet<Collider> now = new HashSet<Collider>();
                foreach (Collider o in all)
                    if (o.go != box.go && box.ContainsLocal(box.transform.InverseTransformPoint(o.transform.position), false)) now.Add(o);
                foreach (Collider o in now)
                    Send(box, was.Contains(o) ? "OnTriggerStay" : "OnTriggerEnter", o);
                foreach (Collider o in was)
                    if (!now.Contains(o) && o.Live) Send(box, "OnTriggerExit", o);
                inside[box] = now;
            }
        }

        static void Send(BoxCollider box, string message, Collider other)
        {
            if (!box.Live || !Object.Alive(other)) return;
            Engine.SendMessage(box.go, message, other, true, SendMessageOptions.DontRequireReceiver, false);
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Fixed at 60 degrees and not settable, while Unity's fieldOfView is a property whose
        /// default is 60.
        /// </summary>
        const float fieldOfView = 60f;

        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.SceneObjects())
                    if (g.tag == "MainCamera" && g.activeInHierarchy)
                    {
                        Camera c = g.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float sx = (p.x / Screen.width * 2f - 1f) * h * Screen.width / Screen.height;
            float sy = (p.y / Screen.height * 2f - 1f) * h;
            return new Ray(transform.position, transform.rotation * new Vector3(sx, sy, 1f));
        }
    }
}
