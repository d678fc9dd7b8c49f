// Stand-in for Unity's serializer and Instantiate: which fields Unity keeps, the copy of a hierarchy with its references remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class UnitySerializer
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        const int MaxDepth = 10;
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly stubs = typeof(Object).Assembly;

        static bool IsEngineBase(Type t)
        {
            return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(MonoBehaviour) || t == typeof(Transform);
        }

        // the fields Unity would serialize on this type (stand-ins in this assembly: all their fields of a serializable type)
        internal static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] result;
            if (fieldCache.TryGetValue(type, out result)) return result;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (IsEngineBase(t)) continue;
                bool all = t.Assembly == stubs;
                foreach (var f in t.GetFields(Declared))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!all && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (!IsSerializable(f.FieldType, 0)) continue;
                    list.Add(f);
                }
            }
            result = list.ToArray();
            fieldCache[type] = result;
            return result;
        }

        internal static bool IsUnityValue(Type t)
        {
            // Decimal counts as a plain value here and is copied by Instantiate, while Unity's
            // serializer does not keep decimal fields, so in Unity such a field is not carried
            // over to a clone.
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)
                || (t.IsValueType && t.Namespace != null && t.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal));
        }

        static bool IsSerializableClass(Type t)
        {
            return !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
                && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsPrimitive && !IsCollection(t)
                && (t.Namespace == null || !t.Namespace.StartsWith("System", StringComparison.Ordinal));
        }

        static bool IsCollection(Type t)
        {
            return t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>));
        }

        static Type ElementType(Type t) { return t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0]; }

        internal static bool IsSerializable(Type t, int depth)
        {
            if (IsUnityValue(t) || typeof(Object).IsAssignableFrom(t)) return true;
            if (IsCollection(t))
            {
                if (t.IsArray && t.GetArrayRank() != 1) return false;
                var e = ElementType(t);
                return !IsCollection(e) && IsSerializable(e, depth + 1);
            }
            return IsSerializableClass(t);
        }

        static object NewInstance(Type t)
        {
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                return RuntimeHelpers.GetUninitializedObject(t);
            }
        }

        // AddComponent: null serialized fields of a [Serializable] class or a list become new instances
        internal static void FillNullSerializedFields(object target) { Fill(target, 0); }

        static readonly Dictionary<FieldInfo, bool> ruleCache = new Dictionary<FieldInfo, bool>();

        // public or [SerializeField]: a field Unity itself serializes (strings then are never null)
        static bool UnityRule(FieldInfo f)
        {
            bool r;
            if (!ruleCache.TryGetValue(f, out r)) ruleCache[f] = r = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
            return r;
        }

        static void Fill(object target, int depth)
        {
            if (depth > MaxDepth) return;
            foreach (var f in Fields(target.GetType()))
            {
                if (!UnityRule(f)) continue;
                Type ft = f.FieldType;
                if (typeof(Object).IsAssignableFrom(ft) || ft.IsValueType) continue;
                object v = f.GetValue(target);
                if (v != null) continue;
                if (ft == typeof(string)) f.SetValue(target, "");
                else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                else if (IsCollection(ft)) f.SetValue(target, NewInstance(ft));
                else if (IsSerializableClass(ft) && depth < MaxDepth)
                {
                    var n = NewInstance(ft);
                    Fill(n, depth + 1);
                    f.SetValue(target, n);
                }
            }
        }

        // copies src's serialized fields into dst, remapping Unity objects through map
        internal static void CopyFields(object src, object dst, IDictionary<Object, Object> map)
        {
            foreach (var f in Fields(src.GetType())) Copy(f, src, dst, map, 0);
        }

        static void Copy(FieldInfo f, object src, object dst, IDictionary<Object, Object> map, int depth)
        {
            object v = CopyValue(f.GetValue(src), f.FieldType, map, depth);
            if (v == null && f.FieldType == typeof(string) && UnityRule(f)) v = "";
            f.SetValue(dst, v);
        }

        internal static object CopyValue(object v, Type declared, IDictionary<Object, Object> map, int depth)
        {
            if (declared.IsPrimitive || declared.IsEnum || declared == typeof(string) || declared == typeof(decimal)) return v;
            if (declared.IsValueType)
            {
                if (v == null) return Activator.CreateInstance(declared);
                return IsUnityValue(declared) ? v : CopyObject(v, map, depth);
            }
            if (typeof(Object).IsAssignableFrom(declared) || v is Object)
            {
                var o = v as Object;
                if (ReferenceEquals(o, null)) return null;
                Object mapped;
                if (map != null && map.TryGetValue(o, out mapped)) return mapped;
                return o;
            }
            if (declared.IsArray)
            {
                var et = declared.GetElementType();
                var a = v as Array;
                int n = a == null ? 0 : a.Length;
                var r = Array.CreateInstance(et, n);
                for (int i = 0; i < n; i++) r.SetValue(CopyValue(a.GetValue(i), et, map, depth + 1), i);
                return r;
            }
            if (IsCollection(declared))
            {
                var et = ElementType(declared);
                var r = (IList)NewInstance(declared);
                var l = v as IList;
                if (l != null) foreach (var item in l) r.Add(CopyValue(item, et, map, depth + 1));
                return r;
            }
            if (depth >= MaxDepth) return null;
            if (v == null)
            {
                if (!IsSerializableClass(declared)) return null;
                var n = NewInstance(declared);
                Fill(n, depth + 1);
                return n;
            }
            return CopyObject(v, map, depth);
        }

        static object CopyObject(object v, IDictionary<Object, Object> map, int depth)
        {
            var t = v.GetType();
            object n = t.IsValueType ? Activator.CreateInstance(t) : NewInstance(t);   // boxed copy for structs
            foreach (var f in Fields(t)) Copy(f, v, n, map, depth + 1);
            return n;
        }
    }

    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null) || original.destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject;
            if (srcGo == null && original is Component) srcGo = ((Component)original).gameObject;
            if (srcGo == null)
            {
                // an asset that is not a game object (ScriptableObject, Material, Sprite...)
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                UnitySerializer.CopyFields(original, copy, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root;
            Engine.BeginDefer();
            try
            {
                root = CloneObject(srcGo, map, pairs);
                foreach (var p in pairs)
                {
                    UnitySerializer.CopyFields(p.Key, p.Value, map);
                    if (p.Key is Transform) ((Transform)p.Value).CopyTransformFrom((Transform)p.Key);
                }
                root.name = srcGo.name + "(Clone)";
                Transform rt = root.transform, st = srcGo.transform;
                if (position.HasValue)
                {
                    if (parent != null) rt.SetParent(parent, false);
                    rt.position = position.Value;
                    rt.rotation = rotation.Value;
                }
                else
                {
                    rt.localPosition = st.position;
                    rt.localRotation = st.rotation;
                    if (parent != null)
                    {
                        if (worldSpace) rt.SetParent(parent, true);
                        else
                        {
                            rt.localPosition = st.localPosition;
                            rt.localRotation = st.localRotation;
                            rt.SetParent(parent, false);
                        }
                    }
                }
            }
            finally
            {
                Engine.EndDefer();
            }
            if (original is GameObject) return root;
            Object result;
            return map.TryGetValue(original, out result) ? result : null;
        }

        static GameObject CloneObject(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(src.name, src.transform.GetType());
            go.activeSelfFlag = src.activeSelfFlag;
            go.layer = src.layer;
            go.tag = src.tag;
            go.isStatic = src.isStatic;
            map[src] = go;
            map[src.transform] = go.transform;
            pairs.Add(new KeyValuePair<Component, Component>(src.transform, go.transform));
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (var c in go.components.ToArray()) if (!(c is Transform)) Engine.ComponentAdded(c);
            foreach (var child in src.transform.children)
            {
                if (child.go.destroyed) continue;
                var cc = CloneObject(child.go, map, pairs);
                cc.transform.parentRef = go.transform;
                go.transform.children.Add(cc.transform);
                cc.transform.CopyTransformFrom(child);
            }
            return go;
        }
    }
}
