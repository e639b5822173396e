// Stand-in for the Unity engine (not Unity's code): math, attributes, the built-in components, the audio mixer,
// scenes, UI controls, events and TextMeshPro, only as far as the game's scripts and the example host call them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float _x, float _y)
        {
            x = _x;
            y = _y;
        }

        public static float Distance(Vector2 _a, Vector2 _b) => (float)Math.Sqrt((_a.x - _b.x) * (_a.x - _b.x) + (_a.y - _b.y) * (_a.y - _b.y));
        public static implicit operator Vector2(Vector3 _v) => new Vector2(_v.x, _v.y);
        public static implicit operator Vector3(Vector2 _v) => new Vector3(_v.x, _v.y);
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float _x, float _y, float _z = 0)
        {
            x = _x;
            y = _y;
            z = _z;
        }

        public static Vector3 operator +(Vector3 _a, Vector3 _b) => new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z);
        public static Vector3 operator -(Vector3 _a, Vector3 _b) => new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z);
        /// <summary>
        /// Prints only x and y, while Unity's Vector3 also prints z.
        /// </summary>
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Quaternion
    {
        /// <summary>
        /// All four components are zero here; Unity's identity has w equal to 1.
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Rect
    {
        public float width;
    }

    public static class Mathf
    {
        public static float Abs(float _f) => Math.Abs(_f);
        public static float Log10(float _f) => (float)Math.Log10(_f);
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>A float between min and max, both included.</summary>
        public static float Range(float _min, float _max) => _min + (_max - _min) * generator.Next(16777217) / 16777216f;

        /// <summary>An int from min up to max, max excluded.</summary>
        public static int Range(int _min, int _max) => generator.Next(_min, _max);
    }

    public static class Application
    {
        /// <summary>
        /// A settable field here; in Unity it is a read-only property.
        /// </summary>
        public static string persistentDataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Unity");
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string _header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute { }

    public class ScriptableObject : Object { }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// No physics acts on it, so it changes only when set; in Unity, physics changes it and
        /// moves the body.
        /// </summary>
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        /// <summary>The state it was last asked to play.</summary>
        public string playingState;
        public void Play(string _stateName) => playingState = _stateName;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string _name, float _value)
        {
            parameters[_name] = _value;
            return true;
        }

        public bool GetFloat(string _name, out float _value) => parameters.TryGetValue(_name, out _value);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static Scene activeScene;

        /// <summary>Raised after a scene is made active: the host builds its objects here.</summary>
        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene() => activeScene;

        public static void LoadScene(string _sceneName)
        {
            GameObject.Unload();
            activeScene = new Scene { name = _sceneName };
            // Loads at once and passes only the scene. Unity finishes loading on a later frame and
            // passes the scene together with its load mode.
            sceneLoaded?.Invoke(activeScene);
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        private Action<T0> listeners;
        public void AddListener(Action<T0> _call) => listeners += _call;
        public void Invoke(T0 _arg) => listeners?.Invoke(_arg);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Slider : MonoBehaviour
    {
        private float sliderValue;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => sliderValue;
            set
            {
                // No clamping to a minimum or maximum, unlike Unity's Slider.
                if (sliderValue == value) return;
                sliderValue = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Toggle : MonoBehaviour
    {
        private bool toggleIsOn;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get => toggleIsOn;
            set
            {
                if (toggleIsOn == value) return;
                toggleIsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}
