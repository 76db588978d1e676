// Plain stand-in for the Unity engine (UnityEngine, UI, TMPro); it draws nothing. A GameObject made with a build action is a prefab.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public static class Application
    {
        public static Action onBeforeRender;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public record struct Color(float r, float g, float b)
    {
        public static readonly Color green = new(0, 1, 0), blue = new(0, 0, 1), red = new(1, 0, 0), white = new(1, 1, 1);
    }

    public class Object
    {
        /// <summary>
        /// This rebuilds the copy by rerunning the prefab's build action rather than cloning, so
        /// field values set on the original after construction are not carried over, unlike Unity.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent) => new(original.build, parent);

        /// <summary>
        /// This only detaches the object, and it does so at once, whereas Unity destroys it at the
        /// end of the frame.
        /// </summary>
        public static void Destroy(GameObject gameObject) => gameObject.transform.SetParent(null);
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new();
        Transform parent;

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            (parent = newParent)?.children.Add(this);
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class GameObject
    {
        internal readonly Action<GameObject> build;
        readonly List<Component> components = new();
        public readonly Transform transform;

        public GameObject(Action<GameObject> build = null, Transform parent = null)
        {
            this.build = build;
            transform = AddComponent<Transform>();
            transform.SetParent(parent);
            build?.Invoke(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? transform.Cast<Transform>().Select(child => child.gameObject.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new();

        public class ButtonClickedEvent
        {
            Action listeners;
            public void AddListener(Action call) => listeners += call;
            public void Invoke() => listeners?.Invoke();
        }
    }

    public class Image : MonoBehaviour
    {
        public Color color;
    }
}

namespace TMPro
{
    public class TMP_InputField : UnityEngine.MonoBehaviour
    {
        public string text;
    }

    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}
