// Stand-in for Unity's native message dispatch: script methods (Awake, Update, SendMessage targets...) found by name on the runtime type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> noArgCache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        // a parameterless method of that name, most derived first, any access level
        internal static MethodInfo FindNoArg(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            MethodInfo m;
            if (noArgCache.TryGetValue(key, out m)) return m;
            m = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                m = t.GetMethod(name, Declared, null, Type.EmptyTypes, null);
                if (m != null) break;
            }
            noArgCache[key] = m;
            return m;
        }

        // a method of that name taking no argument or one (the value is passed only to a method that takes one)
        internal static MethodInfo FindMethod(Type type, string name, object value, bool enumeratorOnly)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                MethodInfo none = null, one = null;
                foreach (var m in t.GetMethods(Declared))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    if (enumeratorOnly && !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) continue;
                    var ps = m.GetParameters();
                    if (ps.Length == 0 && none == null) none = m;
                    else if (ps.Length == 1 && (one == null || (value != null && ps[0].ParameterType.IsInstanceOfType(value))))
                        one = m;
                }
                if (value != null && one != null && one.GetParameters()[0].ParameterType.IsInstanceOfType(value)) return one;
                if (none != null) return none;
                if (one != null) return one;
            }
            return null;
        }

        internal static object[] ArgsFor(MethodInfo m, object value)
        {
            var ps = m.GetParameters();
            if (ps.Length == 0) return new object[0];
            object v = value;
            if (v == null && ps[0].ParameterType.IsValueType) v = Activator.CreateInstance(ps[0].ParameterType);
            else if (v != null && !ps[0].ParameterType.IsInstanceOfType(v))
            {
                try
                {
                    v = Convert.ChangeType(v, ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception) { }
            }
            return new object[] { v };
        }

        internal static object Call(MonoBehaviour b, string name)
        {
            var m = FindNoArg(b.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(b, null);
            }
            catch (Exception e)
            {
                Engine.ReportException(e);
                return null;
            }
        }

        // Start may be a coroutine
        internal static void CallStart(MonoBehaviour b)
        {
            var r = Call(b, "Start") as IEnumerator;
            if (r != null && !b.destroyed && b.go.activeInHierarchy) Coroutines.Start(b, r, "Start");
        }

        // SendMessage to every script of the object (only an active object receives messages)
        internal static bool Send(GameObject go, string name, object value)
        {
            if (go == null || !go.activeInHierarchy) return false;
            bool received = false;
            foreach (var c in go.components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                var m = FindMethod(mb.GetType(), name, value, false);
                if (m == null) continue;
                received = true;
                try
                {
                    var r = m.Invoke(mb, ArgsFor(m, value)) as IEnumerator;
                    if (r != null && go.activeInHierarchy) Coroutines.Start(mb, r, name);
                }
                catch (Exception e)
                {
                    Engine.ReportException(e);
                }
            }
            return received;
        }
    }
}
