// Stand-in for the Unity engine (UnityEngine): the built-in components and assets the game's
// calls use (SpriteRenderer, GUIText, BoxCollider2D, ParticleSystem, AudioSource, Animator,
// LineRenderer, Camera, Sprite, AudioClip...), written from the game's calls. They hold their
// values; nothing is drawn. Sounds played are recorded through Host.Report.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An image asset, named after its file (Resources.Load).</summary>
    public class Sprite : Object
    {
        internal Sprite()
        {
        }
    }

    /// <summary>A sound asset, named after its file (Resources.Load).</summary>
    public class AudioClip : Object
    {
        internal AudioClip()
        {
        }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[2];

        public Color startColor = Color.white;
        public Color endColor = Color.white;
        public float startWidth = 1f;
        public float endWidth = 1f;

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }

    /// <summary>The legacy on-screen text; its transform position is in viewport units.</summary>
    public class GUIText : Behaviour
    {
        public string text = "";
        public int fontSize;
        public Color color = Color.white;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset = Vector2.zero;
    }

    /// <summary>
    /// A rectangle of size, in local units, scaled by the object's world scale and centred at
    /// its world position plus offset. Pointer presses are hit-tested against it (Host).
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal bool Contains(Vector3 world)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 centre = transform.position + Vector3.Scale(scale, offset);
            float halfWidth = System.Math.Abs(size.x * scale.x) / 2f;
            float halfHeight = System.Math.Abs(size.y * scale.y) / 2f;
            return System.Math.Abs(world.x - centre.x) <= halfWidth && System.Math.Abs(world.y - centre.y) <= halfHeight;
        }
    }

    public class ParticleSystem : Component
    {
        internal Color startColorValue = Color.white;

        /// <summary>The start colour (the same one main.startColor sets).</summary>
        public Color startColor
        {
            get { return startColorValue; }
            set { startColorValue = value; }
        }

        public MainModule main { get { return new MainModule(this); } }

        /// <summary>
        /// A view of its system, as in Unity: `var m = ps.main; m.startColor = c;` changes the
        /// system itself.
        /// </summary>
        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxGradient startColor
            {
                get { return new MinMaxGradient(system.startColorValue); }
                set { system.startColorValue = value.color; }
            }
        }

        public struct MinMaxGradient
        {
            public Color color;

            public MinMaxGradient(Color color)
            {
                this.color = color;
            }

            public static implicit operator MinMaxGradient(Color color)
            {
                return new MinMaxGradient(color);
            }
        }
    }

    /// <summary>
    /// Play records "sound: CLIPNAME" when the source is enabled, its object active and its
    /// clip set; otherwise nothing plays. isPlaying stays true from Play until Stop (clips
    /// have no length here) while the source is enabled and active.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private bool playing;

        public AudioClip clip;
        public bool loop;

        public bool isPlaying
        {
            get { return playing && enabledValue && owner.activeInHierarchy; }
        }

        public void Play()
        {
            if (!enabledValue || !owner.activeInHierarchy || clip == null)
            {
                return;
            }
            playing = true;
            Host.Report("sound: " + clip.name);
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
    }

    /// <summary>
    /// An orthographic camera. Screen is Screen.width x Screen.height pixels; the view is
    /// 2 * orthographicSize high, centred on the camera's position.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.sceneObjects)
                {
                    if (!go.destroyed && go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        Camera camera = go.GetComponent<Camera>();
                        if (camera != null && camera.enabled)
                        {
                            return camera;
                        }
                    }
                }
                return null;
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 viewport = new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
            return ViewportToWorld(viewport);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            float height = 2f * orthographicSize;
            return new Vector3(
                (position.x - centre.x) / (height * aspect) + 0.5f,
                (position.y - centre.y) / height + 0.5f,
                position.z - centre.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 viewport = WorldToViewportPoint(position);
            return new Vector3(viewport.x * Screen.width, viewport.y * Screen.height, viewport.z);
        }

        private Vector3 ViewportToWorld(Vector3 viewport)
        {
            Vector3 centre = transform.position;
            float height = 2f * orthographicSize;
            return new Vector3(
                centre.x + (viewport.x - 0.5f) * height * aspect,
                centre.y + (viewport.y - 0.5f) * height,
                centre.z + viewport.z);
        }
    }
}
