// Stand-in for the Unity engine's sprites, sound, animation and colliders, its UI, audio mixer,
// scene manager and Input System, and TextMeshPro. No rendering or audio output: state only.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animator : Component
    {
        /// <summary>
        /// The state last played.
        /// </summary>
        public string state { get; private set; }

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    /// <summary>
    /// A box of the given size, centred on its object.
    /// </summary>
    public class Collider2D : Component
    {
        public Vector2 size;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Slider : Component
    {
        public float value;
        public float maxValue;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text = "";
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return parameters.TryGetValue(name, out value);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name => Engine.scene;
    }

    public static class SceneManager
    {
        /// <summary>
        /// The scene takes the current one's place at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.sceneToLoad = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene();
        }
    }
}

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        /// <summary>
        /// What an action hands to its callback; the host makes it.
        /// </summary>
        public struct CallbackContext
        {
            object value;

            public CallbackContext(bool performed, object value)
            {
                this.performed = performed;
                this.value = value;
            }

            public bool performed { get; }

            public T ReadValue<T>() where T : struct
            {
                return (T)value;
            }
        }
    }
}
