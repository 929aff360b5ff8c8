// Part of the engine stand-in: as the engine's serializer does, a new component gets an empty
// value in each serialized field that can hold one (arrays and lists empty, strings "", and
// [Serializable] classes such as UnityEvent newly made), so scene-set fields are never null.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class EngineLoop
    {
        internal static void FillSerializedFields(Component component)
        {
            for (Type t = component.GetType(); IsScriptType(t); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (JsonUtility.IsSerialized(field) && field.GetValue(component) == null)
                        field.SetValue(component, EmptyValue(field.FieldType));
                }
            }
        }

        // The types whose fields are a script's or widget's own, below the engine's base classes.
        private static bool IsScriptType(Type type)
        {
            return type != null && type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component)
                && type != typeof(Transform) && type != typeof(Object) && type != typeof(object);
        }

        private static object EmptyValue(Type type)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray && IsSerializable(type.GetElementType())) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(type.GetGenericArguments()[0]))
                return Activator.CreateInstance(type);
            if (type.IsClass && !typeof(Object).IsAssignableFrom(type) && type.IsSerializable && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                return Activator.CreateInstance(type);
            return null;
        }

        private static bool IsSerializable(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || type.IsSerializable;
        }
    }
}
