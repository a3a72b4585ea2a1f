// Part of the engine stand-in: Unity's serialization as Instantiate and AddComponent need it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (; type != null && type != typeof(Object) && type != typeof(object); type = type.BaseType)
                foreach (var field in type.GetFields(Fields))
                    if (!field.IsInitOnly && !field.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(field.FieldType)
                        && (field.IsPublic || field.IsDefined(typeof(SerializeField), true)))
                        yield return field;
        }

        static bool IsSerializableClass(Type type) =>
            type.IsClass && !type.IsAbstract && type.IsSerializable && !typeof(Object).IsAssignableFrom(type)
            && type != typeof(string) && !type.IsArray && type.GetConstructor(Type.EmptyTypes) != null;

        /// <summary>Gives every serialized event and serializable class field a value, as Unity's serializer does.</summary>
        internal static void InitSerialized(object target)
        {
            foreach (var field in SerializedFields(target.GetType()))
                if (field.GetValue(target) == null && (typeof(UnityEventBase).IsAssignableFrom(field.FieldType) || IsSerializableClass(field.FieldType)))
                {
                    object value = Activator.CreateInstance(field.FieldType);
                    field.SetValue(target, value);
                    InitSerialized(value);
                }
        }

        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            Engine.suspended++;
            GameObject clone;
            try
            {
                clone = CreateCopies(source, map);
                foreach (var pair in map)
                    if (pair.Key is Component)
                        CopyFields(pair.Key, pair.Value, map);
                clone.name = source.name + "(Clone)";
                clone.transform.SetParent(parent, false);
                if (position.HasValue)
                    clone.transform.position = position.Value;
                if (rotation.HasValue)
                    clone.transform.rotation = rotation.Value;
            }
            finally
            {
                Engine.suspended--;
            }
            Engine.ActivateSubtree(clone);
            return (T)map[original];
        }

        static GameObject CreateCopies(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            if (!source.activeSelf)
                copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var component in source.components.Where(c => !(c is Transform)))
            {
                var copied = (Component)Activator.CreateInstance(component.GetType(), true);
                copied.gameObject = copy;
                copy.components.Add(copied);
                map[component] = copied;
            }
            foreach (Transform child in source.transform)
                CreateCopies(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var field in SerializedFields(from.GetType()))
                field.SetValue(to, CopyValue(field.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case UnityEventBase e:
                    return Activator.CreateInstance(e.GetType());
                case Array array:
                    var arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                        arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
                    return arrayCopy;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list)
                        listCopy.Add(CopyValue(item, map));
                    return listCopy;
            }
            if (!IsSerializableClass(value.GetType()))
                return value;
            object copy = Activator.CreateInstance(value.GetType());
            CopyFields(value, copy, map);
            return copy;
        }
    }
}
