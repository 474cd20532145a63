// Stand-ins for Unity's devices and art: sound, animation, particles, renderers, sprites, the camera and
// the canvas group. They draw and play nothing; they keep or record what they were asked.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            Host.Ask("sound " + clip.name);
        }
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// isPlaying stays true once set in this stub, unlike Unity, where it turns false when the
        /// animation ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class ParticleSystem : Component
    {
        [SerializeField]
        private MinMaxGradient _startColor;

        /// <summary>
        /// This also stays true after Play, while Unity's turns false once a non-looping system
        /// finishes.
        /// </summary>
        public bool isPlaying { get; private set; }

        public MainModule main => new MainModule(this);

        public void Play()
        {
            isPlaying = true;
        }

        public struct MainModule
        {
            private readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system)
            {
                _system = system;
            }

            public MinMaxGradient startColor
            {
                get { return _system._startColor; }
                set { _system._startColor = value; }
            }
        }

        public struct MinMaxGradient
        {
            public Color colorMin, colorMax;

            public MinMaxGradient(Color min, Color max)
            {
                colorMin = min;
                colorMax = max;
            }
        }
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        private Material _material;

        /// <summary>
        /// This gives a new white material in this stub, unlike Unity, which copies the renderer's
        /// shared material.
        /// </summary>
        public Material material => _material ?? (_material = new Material());
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>
        /// The first active camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (var go in Host._all)
                {
                    if (go.activeInHierarchy && go.tag == "MainCamera" && go.GetComponent<Camera>() != null)
                    {
                        return go.GetComponent<Camera>();
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The point z units in front of the camera under the given screen point, for a perspective view.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var height = 2 * position.z * (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            var width = height * Screen.width / Screen.height;
            var local = new Vector3((position.x / Screen.width - 0.5f) * width, (position.y / Screen.height - 0.5f) * height, position.z);
            return transform.position + transform.rotation * local;
        }
    }
}
