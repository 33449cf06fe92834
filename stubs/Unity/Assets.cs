// Stand-in for Unity's assets and plain components (Texture, Sprite, Material, Renderer, colliders, Rigidbody, audio); not the real UnityEngine: they hold values only, nothing is drawn, simulated or heard.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture?.name };
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public class Renderer : Component
    {
        Material own;

        public Material material
        {
            get => own is null ? (own = new Material()) : own;
            set => own = value;
        }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class Rigidbody : Component
    {
        public float drag { get; set; }
    }

    public class AudioClip : Object
    {
    }

    // Play, Stop and PlayOneShot print nothing; clip, volume and isPlaying are kept.
    public class AudioSource : Behaviour
    {
        float level = 1f;

        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        public float volume
        {
            get => level;
            set => level = Mathf.Clamp01(value);
        }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
    }
}
