// Stand-in for the Unity engine's sound, pictures and physics: AudioSource records what plays,
// Texture holds only a size, Renderer only whether it is drawn, and Physics.Raycast is a real ray
// test against the box colliders of the scene on the layers of the mask.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public sealed class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            // This stub keeps only the name and ignores the length, channels, frequency and
            // stream, which a Unity clip reports back.
            return new AudioClip { name = name };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>Every clip played with PlayOneShot, in order.</summary>
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        /// <summary>
        /// isPlaying stays true until Stop in this stub, while Unity clears it when a clip that
        /// does not loop ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip sound) { oneShots.Add(sound); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            bool hit = false;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
                Vector3 s = box.transform.lossyScale;
                Vector3 c = box.transform.TransformPoint(box.center);
                // This stub tests the box along the world axes and does not turn it with its
                // object, as Unity's BoxCollider does.
                Vector3 half = new Vector3(System.Math.Abs(box.size.x * s.x), System.Math.Abs(box.size.y * s.y), System.Math.Abs(box.size.z * s.z)) / 2f;
                float d;
                if (!Slab(origin, dir, c - half, c + half, out d) || d > maxDistance) continue;
                if (hit && d >= hitInfo.distance) continue;
                hit = true;
                hitInfo = new RaycastHit { collider = box, distance = d, point = origin + dir * d };
            }
            return hit;
        }

        static bool Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float distance)
        {
            // near starts at 0, so a ray that starts inside a box hits it at distance 0 here,
            // while Unity's Raycast does not detect a collider the ray starts inside.
            float near = 0f, far = float.MaxValue;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            distance = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (System.Math.Abs(ds[i]) < 1e-9f)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i]) return false;
                    continue;
                }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                near = System.Math.Max(near, t1);
                far = System.Math.Min(far, t2);
                if (near > far) return false;
            }
            distance = near;
            return true;
        }
    }
}
