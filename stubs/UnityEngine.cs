// Plain stand-in for the Unity engine (UnityEngine, UnityEngine.UI): only the members that this
// project's code calls. Unity is not rebuilt; nothing is drawn and no sound is played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Object
    {
        public string name;
    }

    /// <summary>Carries its components; the first is its transform, a RectTransform, as every object here is UI.</summary>
    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;
        public Transform transform { get { return (Transform)components[0]; } }

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new RectTransform { gameObject = this });
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            // Awake runs here even when the object is inactive, unlike Unity, which holds Awake
            // back until the object is first activated.
            Send(component, "Awake");
            if (activeSelf)
            {
                Send(component, "OnEnable");
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            activeSelf = value;
            foreach (Component component in components.ToArray())
            {
                Send(component, value ? "OnEnable" : "OnDisable");
            }
        }

        // Unity finds its messages by name, private ones included.
        static void Send(Component component, string message)
        {
            if (component is MonoBehaviour)
            {
                component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(component, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class MonoBehaviour : Component
    {
    }

    /// <summary>A named, silent clip.</summary>
    public class AudioClip : Object
    {
    }

    /// <summary>Stands for the sound device: it plays nothing, but keeps its clip and says when it was played.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true from here on in this stub, unlike Unity, where it turns false
            // once the clip ends or is stopped.
            isPlaying = true;
        }
    }

    /// <summary>Held in memory, written to PlayerPrefs.json in the working folder on Save, read back from it on first use.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.json";
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = File.Exists(FileName) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FileName)) : new Dictionary<string, string>();
                }
                return prefs;
            }
        }

        public static bool HasKey(string key)
        {
            return Prefs.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            string value;
            return Prefs.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
        }

        public static void DeleteAll()
        {
            prefs = new Dictionary<string, string>();
        }

        public static void Save()
        {
            File.WriteAllText(FileName, JsonSerializer.Serialize(Prefs));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        /// <summary>
        /// Starts as all zeros, a fully transparent black, unlike Unity, where an Image's color
        /// starts as white.
        /// </summary>
        public Color color;
    }

    public class Button : MonoBehaviour
    {
    }
}
