// A stand-in for the Unity engine: objects, their components and the scene that holds them.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original) where T : Object
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            foreach (GameObject g in (original as GameObject).Tree())
            {
                copies[g] = (Object)g.MemberwiseClone();
                foreach (Component c in g.components)
                {
                    copies[c] = (Object)c.MemberwiseClone();
                }
            }
            foreach (Object copy in copies.Values)
            {
                for (System.Type t = copy.GetType(); t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        object v = f.GetValue(copy);
                        if (v is Object o && copies.ContainsKey(o))
                        {
                            f.SetValue(copy, copies[o]);
                        }
                        else if (v is List<Component> list)
                        {
                            f.SetValue(copy, list.ConvertAll(c => (Component)copies[c]));
                        }
                        else if (v is Material m)
                        {
                            f.SetValue(copy, new Material { color = m.color });
                        }
                    }
                }
                if (copy is GameObject g)
                {
                    GameObject.all.Add(g);
                }
                if (copy is MonoBehaviour b)
                {
                    b.started = false;
                }
            }
            GameObject root = (GameObject)copies[original];
            root.transform.parent = null;
            // The copy is always made active here, whereas Unity keeps the original's active
            // state, so in Unity a clone of an inactive object stays inactive.
            root.active = true;
            return (T)(Object)root;
        }

        /// <summary>
        /// Removal takes effect at once here, whereas Unity destroys the object only after the
        /// current frame's update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            foreach (GameObject g in (obj as GameObject).Tree().ToList())
            {
                GameObject.all.Remove(g);
            }
        }

        public static T[] FindObjectsOfType<T>()
        {
            return GameObject.all.Where(g => g.live).SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            all.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        internal bool live
        {
            get { return active && all.Contains(this) && (transform.parent == null || transform.parent.gameObject.live); }
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (GameObject child in all.Where(g => g.transform.parent == transform).ToList())
            {
                foreach (GameObject g in child.Tree())
                {
                    yield return g;
                }
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public void SetActive(bool value)
        {
            active = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;
        Transform up;
        Vector3 local;

        /// <summary>
        /// Here world position is just the parent's position plus the local offset, whereas Unity
        /// also applies the parent's rotation and scale.
        /// </summary>
        public Vector3 position
        {
            get { return up == null ? local : up.position + local; }
            set { local = up == null ? value : value - up.position; }
        }

        public Transform parent
        {
            get { return up; }
            set
            {
                Vector3 p = position;
                up = value;
                position = p;
            }
        }

        /// <summary>
        /// Angles simply add up here with no wrapping, whereas Unity keeps eulerAngles between 0
        /// and 360.
        /// </summary>
        public void Rotate(Vector3 eulers)
        {
            eulerAngles += eulers;
        }
    }
}
