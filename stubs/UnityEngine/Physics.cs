// Stand-in for the Unity engine: Camera, Input, Physics2D and the 2D colliders and bodies. There is
// no physics simulation: the host moves what it needs and sends collision and trigger messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    /// <summary>An orthographic camera: orthographicSize world units from the screen's centre to its top.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public static Camera main
        {
            get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); }
        }
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float unitsPerPixel = orthographicSize * 2f / Screen.height;
            Vector3 p = transform.position;
            return new Vector3(p.x + (screen.x - Screen.width / 2f) * unitsPerPixel, p.y + (screen.y - Screen.height / 2f) * unitsPerPixel, p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            float pixelsPerUnit = Screen.height / (orthographicSize * 2f);
            Vector3 p = transform.position;
            return new Vector3((world.x - p.x) * pixelsPerUnit + Screen.width / 2f, (world.y - p.y) * pixelsPerUnit + Screen.height / 2f, 0f);
        }
        public Ray ScreenPointToRay(Vector3 screen) { return new Ray(ScreenToWorldPoint(screen), Vector3.forward); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Input for one frame: what the host set before it steps the frame.</summary>
    public static class Input
    {
        static readonly List<Touch> touches = new List<Touch>();
        static bool mouseDown;
        public static Vector3 mousePosition;
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        /// <summary>Host: a finger at this screen point for the next frame.</summary>
        public static void SetTouch(Vector2 position, TouchPhase phase) { touches.Clear(); touches.Add(new Touch { position = position, phase = phase }); }
        /// <summary>Host: the left button goes down at this screen point in the next frame.</summary>
        public static void SetMouseDown(Vector3 position) { mousePosition = position; mouseDown = true; }
        internal static void Clear() { touches.Clear(); mouseDown = false; }
    }

    public abstract class Collider2D : Behaviour
    {
        internal abstract bool Contains(Vector2 point);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool Contains(Vector2 point)
        {
            Vector3 s = transform.lossyScale;
            return Vector2.Distance(transform.position, point) <= radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Abs(s.y));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        internal override bool Contains(Vector2 point)
        {
            Vector3 s = transform.lossyScale, p = transform.position;
            return System.Math.Abs(point.x - p.x) <= size.x * System.Math.Abs(s.x) / 2f && System.Math.Abs(point.y - p.y) <= size.y * System.Math.Abs(s.y) / 2f;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
    }

    public class Collision2D
    {
        public Collision2D(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; private set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        internal static readonly List<KeyValuePair<Collider2D, Collider2D>> ignored = new List<KeyValuePair<Collider2D, Collider2D>>();

        /// <summary>The nearest active, enabled collider along the ray that the ray's point falls in.</summary>
        public static RaycastHit2D GetRayIntersection(Ray ray, float distance)
        {
            Collider2D hit = Host.Objects().Where(go => go.IsLive)
                .SelectMany(go => go.components.OfType<Collider2D>())
                .Where(c => c.enabled && c.Contains(ray.origin))
                .OrderBy(c => c.transform.position.z).FirstOrDefault();
            return new RaycastHit2D { collider = hit };
        }

        public static void IgnoreCollision(Collider2D a, Collider2D b) { ignored.Add(new KeyValuePair<Collider2D, Collider2D>(a, b)); }
    }
}
