// Stand-in for the Unity engine's 2D physics (Collider2D, BoxCollider2D, CircleCollider2D,
// CapsuleCollider2D, Collision2D, Physics2D.OverlapPoint, trigger and collision enter messages) and
// its 3D Rigidbody's spin. Shapes are taken at the transform's position and lossy scale, rotation
// ignored; a box, a circle and a capsule are each a box with rounded corners (a core box and a
// radius), so any two of them overlap when their cores are no further apart than their radii.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        static Collider2D() => PhysicsLoop.Hook();
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        // The core box's half size and the corner radius, before scaling.
        internal abstract void Shape(Vector2 scale, out Vector2 half, out float radius);
        internal Vector2 Center => transform.TransformPoint(offset);
        internal void WorldShape(out Vector2 half, out float radius)
        {
            var s = transform.lossyScale;
            Shape(new Vector2(Math.Abs(s.x), Math.Abs(s.y)), out half, out radius);
        }
        internal bool Live => enabled && gameObject.activeInHierarchy && !destroyed;
        public Bounds bounds { get { WorldShape(out var h, out var r); return new Bounds(Center, (Vector3)((h + Vector2.one * r) * 2f)); } }
        public bool OverlapPoint(Vector2 point) => Distance(this, point, Vector2.zero, 0) <= 0;

        // How far apart the two rounded boxes are (0 or less when they overlap).
        internal static float Distance(Collider2D a, Vector2 c, Vector2 h, float r)
        {
            a.WorldShape(out var ha, out var ra);
            var d = a.Center - c;
            float dx = Math.Max(0, Math.Abs(d.x) - ha.x - h.x), dy = Math.Max(0, Math.Abs(d.y) - ha.y - h.y);
            return (float)Math.Sqrt(dx * dx + dy * dy) - ra - r - 1e-6f;
        }
        internal static bool Overlap(Collider2D a, Collider2D b) { b.WorldShape(out var h, out var r); return Distance(a, b.Center, h, r) <= 0; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override void Shape(Vector2 s, out Vector2 half, out float radius) { half = Vector2.Scale(size, s) / 2; radius = 0; }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal override void Shape(Vector2 s, out Vector2 half, out float r) { half = Vector2.zero; r = radius * Math.Max(s.x, s.y); }
    }

    /// <summary>A capsule along its longer side.</summary>
    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(0.5f, 1f);
        internal override void Shape(Vector2 s, out Vector2 half, out float radius)
        {
            var w = Vector2.Scale(size, s);
            radius = Math.Min(w.x, w.y) / 2;
            half = w.x > w.y ? new Vector2(w.x / 2 - radius, 0) : new Vector2(0, w.y / 2 - radius);
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        internal static IEnumerable<Collider2D> Colliders() => Engine.AllObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled);
        /// <summary>The first active collider on a layer of the mask whose shape holds the point.</summary>
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
            => Colliders().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.OverlapPoint(point));
    }

    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    /// <summary>A body of mass 1 and unit inertia, without gravity: its velocity moves it, its angular
    /// velocity (radians a second, from the torques added) turns it, each fixed step.</summary>
    public class Rigidbody : Component
    {
        static Rigidbody() => PhysicsLoop.Hook();
        Vector3 torque, spinChange;
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float maxAngularVelocity { get; set; } = 7f;
        public float angularDrag { get; set; } = 0.05f;

        public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Force || mode == ForceMode.Acceleration) torque += t; else spinChange += t;
        }
        public void AddRelativeTorque(Vector3 t, ForceMode mode = ForceMode.Force) => AddTorque(transform.rotation * t, mode);

        internal void Step(float dt)
        {
            var w = (angularVelocity + torque * dt + spinChange) * Mathf.Clamp01(1 - angularDrag * dt);
            torque = spinChange = Vector3.zero;
            angularVelocity = w = Vector3.ClampMagnitude(w, maxAngularVelocity);
            transform.position += velocity * dt;
            if (w.magnitude > 0) transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * transform.rotation;
        }
    }

    /// <summary>Each fixed step: bodies move, and colliders that begin to overlap send
    /// OnTriggerEnter2D (either is a trigger) or OnCollisionEnter2D to both objects.</summary>
    static class PhysicsLoop
    {
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static bool hooked;
        internal static void Hook()
        {
            if (hooked) return;
            hooked = true;
            Engine.FixedStep += Step;
            Engine.Resetting += touching.Clear;
        }

        static void Step()
        {
            var all = Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToArray();
            foreach (var rb in all.OfType<Rigidbody>()) rb.Step(Time.fixedDeltaTime);
            var cs = all.OfType<Collider2D>().Where(c => c.Live).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cs.Length; i++)
                for (int j = i + 1; j < cs.Length; j++)
                {
                    Collider2D a = cs[i], b = cs[j];
                    if (a.transform.IsChildOf(b.transform) || b.transform.IsChildOf(a.transform) || !Collider2D.Overlap(a, b)) continue;
                    now.Add((a, b));
                }
            touching.IntersectWith(now);
            foreach (var (a, b) in now)
            {
                if (!touching.Add((a, b)) || !a.Live || !b.Live) continue;
                if (a.isTrigger || b.isTrigger) { Send(a, "OnTriggerEnter2D", b); Send(b, "OnTriggerEnter2D", a); }
                else
                {
                    Send(a, "OnCollisionEnter2D", new Collision2D { collider = b, otherCollider = a });
                    Send(b, "OnCollisionEnter2D", new Collision2D { collider = a, otherCollider = b });
                }
            }
        }

        static void Send(Collider2D to, string message, object arg)
        {
            foreach (var mb in to.gameObject.GetComponents<MonoBehaviour>()) Messages.Send(mb, message, arg);
        }
    }
}
