// Stand-in for the Unity engine's physics, camera, animation, audio and rendering parts (Unity
// can't be had here). Colliders are axis-aligned boxes (a sphere is tested as a sphere by rays);
// there is no rigid-body simulation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        internal virtual Bounds Box => new Bounds { center = transform.position, size = Vector3.zero };
        /// <summary>Distance along the ray to where it enters, or -1; a ray from inside misses.</summary>
        internal virtual float Hit(Ray r)
        {
            var b = Box;
            float near = 0, far = float.MaxValue;
            for (var i = 0; i < 3; i++)
            {
                float lo = b.center[i] - b.size[i] / 2, hi = b.center[i] + b.size[i] / 2;
                if (Mathf.Abs(r.direction[i]) < 1e-8f)
                {
                    if (r.origin[i] < lo || r.origin[i] > hi) return -1;
                    continue;
                }
                float t1 = (lo - r.origin[i]) / r.direction[i], t2 = (hi - r.origin[i]) / r.direction[i];
                if (t1 > t2) { var t = t1; t1 = t2; t2 = t; }
                if (t1 > near) near = t1;
                if (t2 < far) far = t2;
            }
            return near > 0 && near <= far ? near : -1;
        }
        internal bool Overlaps(Bounds a)
        {
            var b = Box;
            for (var i = 0; i < 3; i++)
                if (Mathf.Abs(a.center[i] - b.center[i]) >= (a.size[i] + b.size[i]) / 2 - 1e-4f) return false;
            return true;
        }
        internal static IEnumerable<Collider> All => Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override Bounds Box => new Bounds { center = transform.position + center, size = size };
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = .5f;
        internal override Bounds Box => new Bounds { center = transform.position + center, size = Vector3.one * radius * 2 };
        internal override float Hit(Ray r)
        {
            var o = r.origin - Box.center;
            float b = Vector3.Dot(o, r.direction), c = o.sqrMagnitude - radius * radius, d = b * b - c;
            return c > 0 && d >= 0 && -b - Mathf.Sqrt(d) > 0 ? -b - Mathf.Sqrt(d) : -1;
        }
    }

    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    /// <summary>Moves axis by axis, stopping at solid colliders, and sends OnTriggerEnter to the
    /// scripts of a trigger that it enters (and to its own).</summary>
    public class CharacterController : Collider
    {
        public float radius = .5f, height = 2;
        public Vector3 center;
        internal override Bounds Box => new Bounds { center = transform.position + center, size = new Vector3(radius * 2, height, radius * 2) };

        public CollisionFlags Move(Vector3 motion)
        {
            var others = All.Where(c => c != this && !c.transform.IsChildOf(transform)).ToList();
            var inside = others.Where(c => c.isTrigger && c.Overlaps(Box)).ToList();
            var flags = CollisionFlags.None;
            // No step offset, slope limit or skin width applies and no OnControllerColliderHit is
            // sent, unlike Unity's controller, which climbs steps, slides along slopes and reports
            // what it hits.
            foreach (var i in new[] { 1, 0, 2 })
            {
                var d = motion[i];
                var b = Box;
                foreach (var c in others.Where(c => !c.isTrigger))
                {
                    var o = c.Box;
                    var j = (i + 1) % 3;
                    var k = (i + 2) % 3;
                    if (Mathf.Abs(b.center[j] - o.center[j]) >= (b.size[j] + o.size[j]) / 2 - 1e-4f || Mathf.Abs(b.center[k] - o.center[k]) >= (b.size[k] + o.size[k]) / 2 - 1e-4f) continue;
                    var gap = Mathf.Abs(b.center[i] - o.center[i]) - (b.size[i] + o.size[i]) / 2;
                    if (gap < -1e-4f || (d > 0) != (o.center[i] > b.center[i]) || Mathf.Abs(d) <= gap) continue;
                    d = d > 0 ? Mathf.Max(gap, 0) : -Mathf.Max(gap, 0);
                    flags |= i != 1 ? CollisionFlags.Sides : motion.y < 0 ? CollisionFlags.Below : CollisionFlags.Above;
                }
                var p = transform.position;
                p[i] += d;
                transform.position = p;
            }
            // Only OnTriggerEnter is sent, on the move that enters a trigger; this stub sends no
            // OnTriggerStay or OnTriggerExit, which Unity does send.
            foreach (var c in others.Where(c => c.isTrigger && !inside.Contains(c) && c.Overlaps(Box)).ToList())
            {
                foreach (var m in c.GetComponents<MonoBehaviour>()) Engine.Send(m, "OnTriggerEnter", this);
                foreach (var m in GetComponents<MonoBehaviour>()) Engine.Send(m, "OnTriggerEnter", c);
            }
            return flags;
        }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public Vector3 velocity;
    }

    public struct LayerMask
    {
        public static int NameToLayer(string layerName) { int l; return Engine.layers.TryGetValue(layerName, out l) ? l : -1; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            foreach (var c in Collider.All.Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                var d = c.Hit(ray);
                if (d >= 0 && d <= maxDistance && (hitInfo.collider == null || d < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>A perspective camera; the vertical field of view is in degrees.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
        float TanHalf => Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
        float Aspect => (float)Screen.width / Screen.height;

        public Ray ScreenPointToRay(Vector3 p) => new Ray(transform.position, ScreenToWorldPoint(new Vector3(p.x, p.y, 1)) - transform.position);
        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + transform.rotation * new Vector3(
            (p.x / Screen.width * 2 - 1) * TanHalf * Aspect * p.z, (p.y / Screen.height * 2 - 1) * TanHalf * p.z, p.z);
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3((l.x / (l.z * TanHalf * Aspect) + 1) / 2 * Screen.width, (l.y / (l.z * TanHalf) + 1) / 2 * Screen.height, l.z);
        }
    }

    /// <summary>Keeps the parameters set on it.</summary>
    public class Animator : Behaviour
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>
        /// A trigger set here stays set until ResetTrigger, since no transitions run; in Unity a
        /// transition that uses the trigger resets it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters.Remove(name);
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
        internal override Component Copy()
        {
            var a = (Animator)base.Copy();
            a.parameters = new Dictionary<string, object>(parameters);
            return a;
        }
    }
    public struct AnimatorStateInfo { }
    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
        public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }
    }

    public class AudioClip : Object { }
    /// <summary>Prints the name of each clip played.</summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound: " + (clip ? clip.name : "(none)"));
    }

    public class Material : Object { }
    public class Sprite : Object { }
    public class Renderer : Component { }
    public class SkinnedMeshRenderer : Renderer
    {
        Material[] _materials = new Material[1];
        public Material[] materials { get { return (Material[])_materials.Clone(); } set { _materials = (Material[])value.Clone(); } }
    }

    /// <summary>Prints what is drawn.</summary>
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        /// <summary>
        /// Gizmos.matrix is ignored and the sphere is only printed, while Unity draws it
        /// transformed by that matrix.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius) => Console.WriteLine("Gizmo sphere " + center + " r " + radius + " " + color);
    }

    public class Collision { }
    public class Collision2D { }
    public class Collider2D : Component { }
    public class Joint2D : Component { }
}

namespace UnityEngine.Animations
{
    public enum Axis { None = 0, X = 1, Y = 2, Z = 4 }
}
