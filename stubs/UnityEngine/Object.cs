// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component and MonoBehaviour.
// Objects live in the one scene that Engine (the host's side of this stand-in) builds, runs and unloads.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal static int nextId;
        internal int id = ++nextId;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // Done at the end of the frame; null is ignored.
        public static void Destroy(Object obj)
        {
            if (!(obj is null) && !obj.destroyed && !Engine.destroyQueue.Contains(obj))
            {
                Engine.destroyQueue.Add(obj);
            }
        }

        // Copies the object with its children and components, named "<name>(Clone)", and wakes the copy at once.
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject original can be copied: for a component the cast gives null and
            // Clone throws a NullReferenceException, whereas Unity copies the component's
            // GameObject and returns the copied component.
            return Engine.Clone(original as GameObject, null, null) as T;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Clone(original as GameObject, position, rotation) as T;
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// This is reference equality only, so a destroyed object does not equal null here; Unity's
        /// Equals treats it as null, as == does.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return id;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;
        bool active = true;

        public Transform transform { get; private set; }
        /// <summary>
        /// Any string is accepted here; Unity throws when the tag is not defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name) : this(name, new Type[0])
        {
        }

        // The host builds UI objects with typeof(RectTransform), as Unity does.
        public GameObject(string name, params Type[] componentTypes)
        {
            this.name = name;
            transform = Array.IndexOf(componentTypes, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
            foreach (Type type in componentTypes)
            {
                if (type != typeof(RectTransform))
                {
                    AddComponent(type);
                }
            }
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            active = value;
            if (!wasActive && activeInHierarchy)
            {
                Engine.Wake(this);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public Component GetComponent(string type)
        {
            foreach (Component component in components)
            {
                for (Type t = component.GetType(); t != null; t = t.BaseType)
                {
                    if (t.Name == type)
                    {
                        return component;
                    }
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (!asset)
            {
                Engine.components.Add(component);
                if (activeInHierarchy)
                {
                    Engine.Wake(this);
                }
            }
            return component;
        }

        // Calls the method of that name on every MonoBehaviour of this object.
        public void SendMessage(string methodName)
        {
            // A name that no MonoBehaviour defines is ignored here; Unity's SendMessage logs an
            // error by default when nothing receives it.
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour)
                {
                    Engine.Invoke(component, methodName);
                }
            }
        }

        // Searches the active objects of the scene only.
        public static GameObject Find(string name)
        {
            // The name is compared whole here, whereas Unity reads a name containing a slash as a
            // path through the hierarchy.
            foreach (GameObject obj in Engine.objects)
            {
                if (!obj.destroyed && obj.name == name && obj.activeInHierarchy)
                {
                    return obj;
                }
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject obj in Engine.objects)
            {
                if (!obj.destroyed && obj.tag == tag && obj.activeInHierarchy)
                {
                    return obj;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy()
        {
            Component copy = (Component)MemberwiseClone();
            copy.id = ++nextId;
            copy.awoken = false;
            copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        // Runs the routine at once up to its first yield.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal long frame;
        internal double resumeAt;
        internal object waitFor;
    }
}
