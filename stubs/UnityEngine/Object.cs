// Stand-in for the Unity engine's object model (Object, GameObject, Component, MonoBehaviour,
// Transform): only what the game's scripts and the start program call, done plainly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy = source.CloneInto(map, null, position - source.transform.position);
            copy.name = source.name + "(Clone)";
            // Only the root gets the rotation; children are moved by the offset but not turned
            // with the root as in Unity.
            copy.transform.rotation = rotation;
            foreach (Component c in map.Values.OfType<Component>()) c.Remap(map);
            return (T)map[original];
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            GameObject go = obj as GameObject;
            // Destroying a component does nothing here, while Unity removes it.
            if (go != null) Engine.destroyAt.Add((go, Time.time + t));
        }

        public static T FindObjectOfType<T>() where T : Component => (T)FindObjectsOfType(typeof(T)).FirstOrDefault();

        public static Object[] FindObjectsOfType(Type type) =>
            Engine.Active<Component>().Where(type.IsInstanceOfType).ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            if (!value && activeInHierarchy) Engine.Disable(this);
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            if (c is Transform t)
            {
                if (transform != null) components.Remove(transform);
                components.Insert(0, t);
                transform = t;
            }
            else components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// An undefined tag gives an empty result here, while Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();

        internal GameObject CloneInto(Dictionary<object, object> map, Transform parent, Vector3 offset)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.components.Clear();
            map[this] = copy;
            foreach (Component c in components)
            {
                Component cc = c.Copy(copy);
                map[c] = cc;
                copy.components.Add(cc);
                if (cc is Transform t) { copy.transform = t; t.position += offset; }
            }
            if (parent != null) copy.transform.SetParent(parent, true);
            foreach (Transform child in transform.children) child.gameObject.CloneInto(map, copy.transform, offset);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal virtual Component Copy(GameObject owner)
        {
            // MemberwiseClone copies every field, private and unserialized ones too, and lists
            // stay shared with the original; Unity copies only serialized fields, into new ones.
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }

        // Points the copy's references to objects inside the cloned prefab at their copies.
        internal void Remap(Dictionary<object, object> map)
        {
            for (Type t = GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(this);
                    if (v != null && map.TryGetValue(v, out object mapped)) f.SetValue(this, mapped);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var b = (Array)a.Clone();
                        for (int i = 0; i < b.Length; i++)
                            if (b.GetValue(i) != null && map.TryGetValue(b.GetValue(i), out object m)) b.SetValue(m, i);
                        f.SetValue(this, b);
                    }
                }
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override Component Copy(GameObject owner)
        {
            var c = (MonoBehaviour)base.Copy(owner);
            c.started = false;
            return c;
        }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.calls.Add(new Engine.Call { due = Time.time + time, repeat = repeatRate, target = this, method = methodName });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.calls.RemoveAll(c => c.target == this && c.method == methodName);
        }

        /// <summary>
        /// Routines keep running after the object is disabled or destroyed, which in Unity stops
        /// them; no Coroutine is returned.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Engine.Resume(routine); }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Positions are world positions with no link to the parent, so moving a parent leaves its
        /// children in place, unlike Unity.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localEulerAngles;
        public Transform parent { get; private set; }
        internal List<Transform> children = new List<Transform>();

        public void SetParent(Transform p, bool worldPositionStays)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public void SetSiblingIndex(int index)
        {
            if (parent == null) return;
            parent.children.Remove(this);
            parent.children.Insert(index, this);
        }

        public void Translate(Vector3 translation, Space relativeTo) { position += translation; }

        internal override Component Copy(GameObject owner)
        {
            var t = (Transform)base.Copy(owner);
            t.parent = null;
            t.children = new List<Transform>();
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public enum Space { World }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
