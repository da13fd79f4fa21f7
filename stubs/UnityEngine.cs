// Stand-in for the Unity engine's object model (UnityEngine), which can't be had here: objects,
// components, transforms and resources, with only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject origen = (GameObject)original;
            GameObject copia = new GameObject(origen.name + "(Clone)");
            foreach (Component c in origen.componentes)
                copia.AddComponent(c.GetType());
            copia.transform.position = position;
            return copia;
        }

        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null)
                GameObject.vivos.Remove(go);
        }
    }

    /// <summary>
    /// A scene object: its components, its transform and whether it is active. Every object made
    /// with new is live, and Find searches them all, active or not, until Destroy.
    /// </summary>
    public class GameObject : Object
    {
        internal static readonly List<GameObject> vivos = new List<GameObject>();
        internal readonly List<Component> componentes = new List<Component>();
        private bool activo = true;
        public readonly Transform transform = new Transform();

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool vivo)
        {
            this.name = name;
            if (vivo)
                vivos.Add(this);
        }

        /// <summary>All live objects, in the order they were made.</summary>
        public static List<GameObject> Vivos { get { return vivos.ToList(); } }

        public static GameObject Find(string name)
        {
            return vivos.FirstOrDefault(g => g.name == name);
        }

        public bool activeSelf { get { return activo; } }

        public void SetActive(bool value) { activo = value; }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

        public Component GetComponent(Type type)
        {
            return componentes.FirstOrDefault(c => type.IsInstanceOfType(c));
        }

        public List<Component> GetComponents() { return componentes.ToList(); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>A type with no parameterless constructor is made without one, as the engine does.</summary>
        public Component AddComponent(Type type)
        {
            Component c = type.GetConstructor(Type.EmptyTypes) != null
                ? (Component)Activator.CreateInstance(type)
                : (Component)RuntimeHelpers.GetUninitializedObject(type);
            c.gameObject = this;
            componentes.Add(c);
            return c;
        }

        /// <summary>Calls the named method, public or not, on every component that has it.</summary>
        public void SendMessage(string methodName)
        {
            foreach (Component c in componentes.ToList())
            {
                MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (m != null)
                    m.Invoke(c, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : class { return gameObject == null ? null : gameObject.GetComponent<T>(); }

        public Component GetComponent(Type type) { return gameObject == null ? null : gameObject.GetComponent(type); }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour { }

    public class Transform
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;
        public Transform parent;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void Rotate(Vector3 axis, float angle) { eulerAngles = eulerAngles + axis * angle; }
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { GameObject g = GameObject.Find("Main Camera"); return g == null ? null : g.GetComponent<Camera>(); }
        }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>There is no sound device: what would be played is printed.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            Console.WriteLine("sound: " + clip.name + " at volume " + volume);
        }
    }

    /// <summary>
    /// Loads what lies under the program's Resources folder, whatever the file's extension. A text
    /// file gives a TextAsset; a placeholder prefab, loaded with no type, is a text file that lists
    /// one component type a line (full name), and gives an object outside the scene with those components.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(GameObject)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null || path.Length == 0)
                return null;
            string name = Path.GetFileName(path);
            if (systemTypeInstance == typeof(TextAsset))
                return new TextAsset { name = name, text = File.ReadAllText(file) };
            if (systemTypeInstance != typeof(GameObject))
            {
                Object o = (Object)Activator.CreateInstance(systemTypeInstance);
                o.name = name;
                return o;
            }
            GameObject prefab = new GameObject(name, false);
            foreach (string linea in File.ReadAllLines(file).Where(l => l.Trim().Length > 0))
                prefab.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(linea.Trim())).First(t => t != null));
            return prefab;
        }
    }
}
