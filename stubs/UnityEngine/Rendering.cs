// Stand-in for Unity's rendering, animation and audio components (UnityEngine): data holders with
// the members the scripts call. Nothing is drawn or played; art and sound are blank placeholders.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float orthographicSize = 1;
        public bool orthographic;
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        /// <summary>Plain projection onto the screen, in pixels, z the depth: perspective, or orthographic
        /// with orthographicSize from the middle of the screen to its top.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformDirection(position - transform.position);
            if (orthographic)
            {
                float k = 0.5f * Screen.height / orthographicSize;
                return new Vector3(Screen.width * 0.5f + p.x * k, Screen.height * 0.5f + p.y * k, p.z);
            }
            float f = 0.5f * Screen.height / Mathf.Max(1e-4f, Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad));
            float z = Mathf.Max(1e-4f, p.z);
            return new Vector3(Screen.width * 0.5f + p.x / z * f, Screen.height * 0.5f + p.y / z * f, p.z);
        }

        /// <summary>From the screen back to the world, for an orthographic camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float k = 2 * orthographicSize / Screen.height;
            return transform.position + transform.rotation * new Vector3((position.x - Screen.width * 0.5f) * k, (position.y - Screen.height * 0.5f) * k, position.z);
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = Color.white;
        public int renderQueue = 2000;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial = new Material();
        [System.NonSerialized] Material instance;

        /// <summary>The renderer's own copy of its shared material, made on first use as in Unity.</summary>
        public Material material
        {
            get
            {
                if (instance == null)
                {
                    instance = new Material { name = sharedMaterial.name, mainTexture = sharedMaterial.mainTexture, color = sharedMaterial.color, renderQueue = sharedMaterial.renderQueue };
                    sharedMaterial = instance;
                }
                return instance;
            }
        }
    }

    public class LineRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public void Play() { }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public void Play() { }
        public void Stop() { }
    }

    public class AnimationClip : Object
    {
        public float length = 1;
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float time;
        public float speed = 1;
        public float weight;
        public bool enabled;
        public float length { get { return clip.length; } }
        public float normalizedTime { get { return time / length; } set { time = value * length; } }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public List<AnimationClip> clips = new List<AnimationClip>();
        [System.NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>The state of the clip of that name among the default clip and the added ones.</summary>
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (states.TryGetValue(name, out s)) return s;
                AnimationClip c = clip && clip.name == name ? clip : clips.Find(x => x.name == name);
                if (c == null) return null;
                return states[name] = new AnimationState { name = name, clip = c };
            }
        }

        public void AddClip(AnimationClip c, string newName)
        {
            c.name = newName;
            clips.Add(c);
        }

        public bool Play() { return clip && Play(clip.name); }
        public bool Play(string name)
        {
            AnimationState s = this[name];
            if (s == null) return false;
            s.enabled = true;
            return true;
        }
        public void Stop() { }
        public void Sample() { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
