// Stand-in for Unity: sound, camera, physics and rendering parts. Nothing is simulated or drawn;
// they keep what the scripts set, and the host sends contacts itself.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object { }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public sealed class AudioSource : Component
    {
        private float _volume = 1;
        public AudioClip clip { get; set; }
        public float volume { get => _volume; set => _volume = Math.Clamp(value, 0f, 1f); }

        /// <summary>Writes what would be heard, unless the listener is muted.</summary>
        public void Play()
        {
            if (0 != AudioListener.volume)
                Console.WriteLine($"sound {clip?.name} ({name})");
        }

        /// <summary>Nothing keeps playing here, so there is nothing to stop.</summary>
        public void Stop() { }
    }

    public sealed class Sprite : Object { }

    public sealed class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public sealed class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Material() { }
        public Material(Material source) => (name, color) = (source.name, source.color);
    }

    public sealed class MeshRenderer : Component
    {
        private Material _material;
        private bool _own;

        /// <summary>Reading it gives this renderer its own copy first, as Unity does.</summary>
        public Material material
        {
            get
            {
                if (!_own && _material != null)
                    _material = new Material(_material);
                _own = true;
                return _material;
            }
            set => (_material, _own) = (value, true);
        }
    }

    public sealed class Light : Component
    {
        public Color color { get; set; } = Color.white;
    }

    public sealed class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public Vector3 force { get; private set; }
        public void AddForce(Vector3 force) => this.force += force;
    }

    public class Collider : Component { }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = new(1, 1, 1);
    }

    public sealed class Collision
    {
        public Collision(GameObject gameObject) => this.gameObject = gameObject;
        public GameObject gameObject { get; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    public sealed class Camera : Component
    {
        public float fieldOfView { get; set; } = 60;

        /// <summary>The shown camera tagged MainCamera.</summary>
        public static Camera main => Physics.Shown<Camera>().Find(c => c.CompareTag("MainCamera"));

        /// <summary>From the camera's position through the screen point, by its field of view and rotation.</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float tan = MathF.Tan(fieldOfView * MathF.PI / 360f);
            Vector3 d = new((2 * pos.x / Screen.width - 1) * tan * Screen.width / Screen.height, (2 * pos.y / Screen.height - 1) * tan, 1);
            return new Ray { origin = transform.position, direction = (transform.rotation * d).normalized };
        }
    }

    public static class Physics
    {
        /// <summary>The nearest shown box collider, taken at its object's position with its size, that the ray hits.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float best = float.MaxValue;
            foreach (BoxCollider box in Shown<BoxCollider>())
            {
                Vector3 c = box.transform.position;
                float near = 0, far = float.MaxValue;
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] lo = { c.x - box.size.x / 2, c.y - box.size.y / 2, c.z - box.size.z / 2 };
                float[] hi = { c.x + box.size.x / 2, c.y + box.size.y / 2, c.z + box.size.z / 2 };
                for (int i = 0; i < 3; i++)
                {
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    near = MathF.Max(near, MathF.Min(t1, t2));
                    far = MathF.Min(far, MathF.Max(t1, t2));
                }
                if (near <= far && near < best)
                {
                    best = near;
                    hitInfo = new RaycastHit { collider = box, point = ray.origin + ray.direction * near };
                }
            }
            return best < float.MaxValue;
        }

        internal static List<T> Shown<T>()
        {
            List<T> found = new();
            foreach (Transform root in Engine.roots)
                found.AddRange(root.GetComponentsInChildren<T>());
            return found;
        }
    }
}
