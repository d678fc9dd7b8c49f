// Stand-in for UnityEngine.GameObject: components, activation, tags, layers, Find and messages.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool isAsset;     // built by a prefab builder or held as an asset: no messages
        internal bool pending;     // created while activation is deferred
        internal bool destroying;
        internal Scene sceneRef;
        string tagValue = "Untagged";
        Transform tr;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            tr = new Transform();
            Attach(tr);
            Engine.Register(this);
        }

        // used by the cloner: a bare object with the given transform type
        internal GameObject(string name, Type transformType)
        {
            this.name = name;
            tr = (Transform)Activator.CreateInstance(transformType, true);
            Attach(tr);
            Engine.Register(this);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        internal Transform TransformRef { get { return tr; } }

        public Transform transform
        {
            get
            {
                if (destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
                return tr;
            }
        }
        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any int is stored as the layer in this stub, while Unity accepts only 0 to 31 and logs
        /// an error for other values.
        /// </summary>
        public int layer { get; set; }
        public bool isStatic { get; set; }

        public string tag
        {
            get { return tagValue; }
            // Any non-empty string is kept as the tag, and null or empty becomes "Untagged". Unity
            // instead throws when the tag is not defined in the project's tag list.
            set { tagValue = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        public bool activeSelf { get { return activeSelfFlag; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (Transform t = tr; t != null; t = t.parentRef)
                    if (!t.go.activeSelfFlag) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (destroyed || activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            bool now = activeInHierarchy;
            if (was != now) Engine.ActivationChanged(this, now);
        }

        internal void MoveToScene(Scene s)
        {
            sceneRef = s;
            foreach (Transform c in tr.children) c.go.MoveToScene(s);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (destroyed) return null;
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(tr is RectTransform))
                {
                    var rt = new RectTransform();
                    rt.CopyTransformFrom(tr);
                    ReplaceTransform(rt);
                }
                return tr;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var rt in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (rt != null && GetComponent(rt) == null) AddComponent(rt);
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            UnitySerializer.FillNullSerializedFields(c);
            Attach(c);
            Engine.ComponentAdded(c);
            return c;
        }

        internal void ReplaceTransform(Transform rt)
        {
            var old = tr;
            rt.go = this;
            components[components.IndexOf(old)] = rt;
            tr = rt;
            rt.parentRef = old.parentRef;
            if (old.parentRef != null) old.parentRef.children[old.parentRef.children.IndexOf(old)] = rt;
            foreach (var c in old.children)
            {
                c.parentRef = rt;
                rt.children.Add(c);
            }
            old.children.Clear();
            old.destroyed = true;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (!c.destroyed && c is T) return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components) if (!c.destroyed && c is T) list.Add((T)(object)c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (var c in Walk(includeInactive)) if (c is T) return (T)(object)c;
            return default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            foreach (var c in Walk(includeInactive)) if (c is T) list.Add((T)(object)c);
            return list.ToArray();
        }

        public T GetComponentInParent<T>(bool includeInactive)
        {
            for (Transform t = tr; t != null; t = t.parentRef)
            {
                if (!includeInactive && !t.go.activeInHierarchy) continue;
                var c = t.go.GetComponent<T>();
                if (c != null && !(c is Object && (Object)(object)c == null)) return c;
            }
            return default(T);
        }

        // depth-first components of this object and its children
        internal IEnumerable<Component> Walk(bool includeInactive)
        {
            if (destroyed || (!includeInactive && !activeInHierarchy)) yield break;
            foreach (var c in components.ToArray()) if (!c.destroyed) yield return c;
            foreach (var child in tr.children.ToArray())
                foreach (var c in child.go.Walk(includeInactive)) yield return c;
        }

        // ---- messages ----
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = Messages.Send(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool received = Broadcast(methodName, parameter);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        bool Broadcast(string methodName, object parameter)
        {
            if (!activeInHierarchy) return false;
            bool received = Messages.Send(this, methodName, parameter);
            foreach (var child in tr.children.ToArray()) received |= child.go.Broadcast(methodName, parameter);
            return received;
        }

        // ---- static finders ----
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (var go in Engine.LiveObjects())
                    if (go.tr.parentRef == null && go.name == rootName && go.activeInHierarchy)
                    {
                        if (slash < 0) return go;
                        var t = go.tr.Find(path.Substring(slash + 1));
                        if (t != null && t.go.activeInHierarchy) return t.go;
                    }
                return null;
            }
            foreach (var go in Engine.LiveObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }
}
