// Plain stand-in for the Unity engine, not the engine: animator, sound, sprites, meshes and the camera.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
        /// <summary>Nothing is animated here, and nothing reads the value back.</summary>
        public void SetFloat(string name, float value) { }
    }

    public class AudioClip : Object { }

    /// <summary>Plays nothing aloud: Play only marks the source as playing.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        /// <summary>The camera on the first active object tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>50 pixels a world unit, around the centre (800, 450) of a 1600 by 900 screen; z is the depth.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var offset = position - transform.position;
            return new(800 + 50 * offset.x, 450 + 50 * offset.y, offset.z);
        }
    }
}
