// Stand-in for the engine's physics, audio and rendering components. A collider is an axis-aligned
// box round its object's position; forces are kept, not integrated; nothing is heard or drawn.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 min { get { return transform.position - size / 2; } }
        internal Vector3 max { get { return transform.position + size / 2; } }

        internal bool Overlaps(Collider other)
        {
            return min.x < other.max.x && other.min.x < max.x && min.y < other.max.y && other.min.y < max.y
                && min.z < other.max.z && other.min.z < max.z;
        }

        /// <summary>
        /// How far along the ray the box starts, or infinity when the ray misses it.
        /// </summary>
        internal float Entry(Vector3 origin, Vector3 direction)
        {
            float near = 0;
            float far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                if (direction[axis] == 0)
                {
                    if (origin[axis] < min[axis] || origin[axis] > max[axis])
                    {
                        return float.PositiveInfinity;
                    }
                    continue;
                }
                float low = (min[axis] - origin[axis]) / direction[axis];
                float high = (max[axis] - origin[axis]) / direction[axis];
                near = Math.Max(near, Math.Min(low, high));
                far = Math.Min(far, Math.Max(low, high));
            }
            return near <= far ? near : float.PositiveInfinity;
        }
    }

    public struct RaycastHit
    {
        public float distance;
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>
        /// Hits the nearest box along the ray, leaving out any box that the ray starts inside.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            hitInfo = new RaycastHit();
            hitInfo.distance = maxDistance;
            Vector3 unit = direction.normalized;
            foreach (Collider box in Engine.All<Collider>())
            {
                float distance = box.Entry(origin, unit);
                if (distance > 0 && distance < hitInfo.distance)
                {
                    hitInfo.distance = distance;
                    hitInfo.point = origin + unit * distance;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Rigidbody : Component
    {
    }

    public class ConstantForce : Behaviour
    {
        public Vector3 force;
        public Vector3 relativeForce;
        public Vector3 torque;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Keeps what it was told to play; lastOneShot is the last clip played over it.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1;
        public float volume = 1;
        public bool isPlaying;
        public AudioClip lastOneShot;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }
    }

    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1;
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class Light : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The camera of the object tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get { return (Camera) GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent(typeof(Camera)); }
        }
    }
}
