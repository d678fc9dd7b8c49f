/*
 * Helpers the scene builders use to make the minimal object graph the game's scripts need:
 * named objects under a parent, components, and a blank placeholder for each reference field the
 * scripts do not need in a particular shape.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class SceneKit
{
    /// <summary>A new object under the parent (or at the root), at a local position.</summary>
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>A new object under the parent with one component, returned.</summary>
    public static T Obj<T>(string name, GameObject parent = null, float x = 0, float y = 0) where T : Component
    {
        return Obj(name, parent, x, y).AddComponent<T>();
    }

    /// <summary>The inspector's wiring: a click sends the message to the target.</summary>
    public static void Wire(tk2dUIItem item, GameObject target, string message)
    {
        item.sendMessageTarget = target;
        item.SendMessageOnClickMethodName = message;
    }

    /// <summary>A tk2d button whose click sends the wired message to the target.</summary>
    public static tk2dUIItem Button(string name, GameObject parent, GameObject target, string message, float x = 0, float y = 0)
    {
        var item = Obj<tk2dUIItem>(name, parent, x, y);
        Wire(item, target, message);
        return item;
    }

    public static TMPro.TextMeshPro Label(string name, GameObject parent, string text = null, float x = 0, float y = 0)
    {
        var label = Obj<TMPro.TextMeshPro>(name, parent, x, y);
        if (text != null) label.text = text;
        return label;
    }

    public static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Gives every null reference field of the component that Unity would serialize (public or
    /// [SerializeField]) a blank placeholder: a child object named after the field, carrying the
    /// field's component type. Placeholders of the game's own types are filled the same way, a
    /// few levels deep.
    /// </summary>
    public static T Fill<T>(T component, int depth = 3) where T : Component
    {
        if (depth <= 0 || component == null) return component;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        for (Type type = component.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
        {
            foreach (FieldInfo f in type.GetFields(flags | BindingFlags.DeclaredOnly))
            {
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                if (f.IsInitOnly || f.GetCustomAttribute<NonSerializedAttribute>() != null) continue;
                object value = f.GetValue(component);
                if (value is UnityEngine.Object && (UnityEngine.Object)value != null) continue;
                object made = Placeholder(f.FieldType, f.Name, component.gameObject, depth);
                if (made != null) f.SetValue(component, made);
            }
        }
        return component;
    }

    static object Placeholder(Type type, string name, GameObject parent, int depth)
    {
        if (type == typeof(GameObject)) return Obj(name, parent);
        if (type == typeof(Transform)) return Obj(name, parent).transform;
        if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
        Component c = Obj(name, parent).AddComponent(type);
        if (type.Assembly == typeof(Main).Assembly) Fill(c, depth - 1);
        return c;
    }
}
