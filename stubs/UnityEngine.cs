// Stand-in of the Unity engine's core (UnityEngine): objects, GameObjects, components and the
// player's frame loop, which the host (the example or a test) runs through Host.RunFrames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool Destroyed;

        public static implicit operator bool(Object Value)
        {
            return Value != null && !Value.Destroyed;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] Found = FindObjectsOfType<T>();
            return Found.Length > 0 ? Found[0] : null;
        }

        // Components on the active GameObjects of the scene, disabled components too.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> Found = new List<T>();
            foreach (GameObject Item in Host.Scene)
            {
                if (Item.activeInHierarchy)
                {
                    foreach (Component Part in Item.Components)
                    {
                        if (Part is T Match)
                        {
                            Found.Add(Match);
                        }
                    }
                }
            }
            return Found.ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> Components = new List<Component>();

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.Scene.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only flips the flag and calls no OnEnable or OnDisable, as Unity does.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T Part = new T();
            Part.gameObject = this;
            Part.name = name;
            Components.Add(Part);
            // Calls Awake even on an inactive GameObject, where Unity waits until the object is
            // first active.
            Host.Call(Part, "Awake");
            return Part;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component Part in Components)
            {
                if (Part is T Match)
                {
                    return Match;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches inactive children too, where Unity's default call skips inactive GameObjects.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            T Found = GetComponent<T>();
            foreach (Transform Child in transform.Children)
            {
                if (!Found)
                {
                    Found = Child.gameObject.GetComponentInChildren<T>();
                }
            }
            return Found;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        internal List<Transform> Children = new List<Transform>();

        /// <summary>
        /// A null parent throws here, where Unity moves the transform to the root; the old parent
        /// also keeps this child in its Children.
        /// </summary>
        public void SetParent(Transform Parent)
        {
            parent = Parent;
            Parent.Children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool Started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator Routine)
        {
            if (Routine.MoveNext())
            {
                Host.Coroutines.Add(Routine);
            }
        }
    }

    public class ScriptableObject : Object
    {
    }

    // The player's main loop, run by the host in place of Unity.
    public static class Host
    {
        internal static List<GameObject> Scene = new List<GameObject>();
        internal static List<IEnumerator> Coroutines = new List<IEnumerator>();
        public static bool Running = true;

        // Each frame calls Start once, then FixedUpdate, of every enabled behaviour on an active
        // GameObject, then steps each coroutine once; Application.Quit ends the loop.
        public static void RunFrames(int Count)
        {
            for (int Frame = 0; Frame < Count && Running; Frame++)
            {
                List<Behaviour> Behaviours = new List<Behaviour>(Object.FindObjectsOfType<Behaviour>());
                foreach (Behaviour Part in Behaviours)
                {
                    if (Part.enabled && !Part.Started)
                    {
                        Part.Started = true;
                        Call(Part, "Start");
                    }
                }
                foreach (Behaviour Part in Behaviours)
                {
                    if (Part.enabled)
                    {
                        Call(Part, "FixedUpdate");
                    }
                }
                foreach (IEnumerator Routine in Coroutines.ToArray())
                {
                    if (!Routine.MoveNext())
                    {
                        Coroutines.Remove(Routine);
                    }
                }
            }
        }

        // Destroys every object of the scene and starts the loop anew, as a new player would.
        public static void Clear()
        {
            foreach (GameObject Item in Scene)
            {
                Item.Destroyed = true;
                foreach (Component Part in Item.Components)
                {
                    Part.Destroyed = true;
                }
            }
            Scene.Clear();
            Coroutines.Clear();
            Running = true;
        }

        // Calls a message method by name, as Unity does, letting its exceptions through.
        internal static void Call(Component Part, string Message)
        {
            MethodInfo Method = Part.GetType().GetMethod(Message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (Method != null)
            {
                ((Action)Method.CreateDelegate(typeof(Action), Part))();
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
