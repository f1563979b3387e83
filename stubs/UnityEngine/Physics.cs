// Stand-in for Unity's engine (UnityEngine): mouse input set by the start, a plain 1:1
// orthographic camera looking along +z, and box colliders that rays can hit.
using System;

namespace UnityEngine
{
    public static class Input
    {
        /// <summary>
        /// Set by the start: where the mouse is (screen x,y = world x,y) and whether the left button
        /// is held.
        /// </summary>
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        private static bool heldLastFrame;
        private static bool downThisFrame;

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseHeld;
        }

        /// <summary>
        /// True only in the frame the button went down.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && downThisFrame;
        }

        internal static void NextFrame()
        {
            downThisFrame = mouseHeld && !heldLastFrame;
            heldLastFrame = mouseHeld;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.Live<Camera>().Find(c => c.enabled);

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), new Vector3(0, 0, 1));
        }

        /// <summary>
        /// Screen x,y are world x,y; screen z is the depth in front of the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x, position.y, position.z - transform.position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3(position.x, position.y, position.z + transform.position.z);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest enabled collider of an active object on the ray.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (Collider collider in Engine.Live<Collider>())
            {
                float distance;
                if (collider.enabled && collider.Intersect(ray, out distance) && distance < nearest)
                {
                    nearest = distance;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        /// <summary>
        /// The box around the object's position that rays hit.
        /// </summary>
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Intersect(Ray ray, out float distance)
        {
            float near = 0, far = float.MaxValue;
            for (int axis = 0; axis < 3; axis++)
            {
                float min = transform.position[axis] - size[axis] / 2, max = min + size[axis];
                float origin = ray.origin[axis], direction = ray.direction[axis];
                if (direction == 0)
                {
                    if (origin < min || origin > max)
                    {
                        distance = 0;
                        return false;
                    }
                    continue;
                }
                float enter = (min - origin) / direction, exit = (max - origin) / direction;
                near = Math.Max(near, Math.Min(enter, exit));
                far = Math.Min(far, Math.Max(enter, exit));
            }
            distance = near;
            return near <= far;
        }
    }

    public class BoxCollider : Collider
    {
    }

    public class MeshCollider : Collider
    {
    }
}
