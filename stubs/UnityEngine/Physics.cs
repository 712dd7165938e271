// Stand-in for the Unity engine (not Unity): a camera that looks straight down on the ground plane, one world
// unit a pixel, and sphere colliders that a ray can hit.
using System;
using System.Linq;

namespace UnityEngine {
    public class Camera : Behaviour {
        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main {
            get { return Host.Objects.Where(go => go.tag == "MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        public Ray ScreenPointToRay(Vector3 position) {
            Vector3 eye = transform.position;
            return new Ray(new Vector3(eye.x + position.x - Screen.width / 2f, eye.y, eye.z + position.y - Screen.height / 2f), new Vector3(0f, -1f, 0f));
        }

        /// <summary>Screen x and y in pixels; z is the depth below the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position) {
            Vector3 eye = transform.position;
            return new Vector3(position.x - eye.x + Screen.width / 2f, position.z - eye.z + Screen.height / 2f, eye.y - position.y);
        }
    }

    public class Collider : Component {
        public float radius = 1f;
    }

    public struct Ray {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit {
        public Collider collider;
        public float distance;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics {
        /// <summary>The nearest collider of an active object on a layer in the mask that the ray meets.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
            hitInfo = new RaycastHit { distance = maxDistance };
            foreach (GameObject go in Host.Objects.Where(o => (layerMask & (1 << o.layer)) != 0))
                foreach (Collider c in go.components.OfType<Collider>()) {
                    Vector3 toOrigin = ray.origin - c.transform.position;
                    float b = Vector3.Dot(toOrigin, ray.direction);
                    float d = b * b - Vector3.Dot(toOrigin, toOrigin) + c.radius * c.radius;
                    float t = d < 0f ? -1f : -b - (float)Math.Sqrt(d);
                    if (t >= 0f && t <= hitInfo.distance) hitInfo = new RaycastHit { collider = c, distance = t };
                }
            return hitInfo.collider != null;
        }
    }
}
