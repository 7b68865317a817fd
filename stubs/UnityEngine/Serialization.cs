// Stand-in for the Unity engine's serializer: which fields it keeps (public ones and
// [SerializeField] private ones, up the class chain, of serializable types), how Instantiate copies
// them, and how a ScriptableObject asset is filled from its JSON file (System.Text.Json).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class Serialization
    {
        private static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (s_fields.TryGetValue(type, out FieldInfo[] cached)) return cached;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (t.Assembly == typeof(Object).Assembly && t.Namespace == "UnityEngine") break;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Backing fields of auto-properties are always skipped, even with [field:
                    // SerializeField]. Unity serializes such backing fields.
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (!IsSerializable(f.FieldType)) continue;
                    list.Add(f);
                }
            }
            return s_fields[type] = list.ToArray();
        }

        private static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract && !typeof(Object).IsAssignableFrom(t)) return false;
            // Nesting passes this check, so an int[][] or a List<List<int>> counts as serializable
            // here. Unity does not serialize a collection of collections.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (t.IsGenericType) return false;
            bool marked = (t.Attributes & TypeAttributes.Serializable) != 0;
            if (t.IsValueType) return t.Namespace == "UnityEngine" || marked;
            return marked;
        }

        /// <summary>A new instance as the engine makes one: with the parameterless constructor
        /// where there is one, else without running any constructor.</summary>
        internal static object New(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(t, true);
            return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
        }

        #region Instantiate
        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        private static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = v.GetType();
            // A struct is returned as is, so a serializable struct holding a list or class
            // instance shares that object with the original. Unity's Instantiate gives the copy
            // its own instance.
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            object clone = New(t);
            CopyFields(v, clone, map);
            return clone;
        }
        #endregion

        #region JSON assets
        internal static void Fill(object target, JsonElement json)
        {
            if (json.ValueKind != JsonValueKind.Object) return;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
                if (json.TryGetProperty(f.Name, out JsonElement value)) f.SetValue(target, Read(value, f.FieldType));
            Type[] kv = DictionaryTypes(target.GetType());
            if (kv != null && json.ValueKind == JsonValueKind.Object)
                foreach (JsonProperty p in json.EnumerateObject())
                {
                    object key = kv[0].IsEnum ? Enum.Parse(kv[0], p.Name, true) : Convert.ChangeType(p.Name, kv[0], CultureInfo.InvariantCulture);
                    ((IDictionary)target)[key] = Read(p.Value, kv[1]);
                }
        }

        private static Type[] DictionaryTypes(Type t)
        {
            for (; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>)) return t.GetGenericArguments();
            return null;
        }

        internal static object Read(JsonElement e, Type t)
        {
            if (e.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (t.IsEnum) return e.ValueKind == JsonValueKind.Number ? Enum.ToObject(t, e.GetInt32()) : Enum.Parse(t, e.GetString(), true);
            if (t == typeof(bool)) return e.ValueKind == JsonValueKind.String ? bool.Parse(e.GetString()) : e.GetBoolean();
            if (t.IsPrimitive || t == typeof(decimal))
                return Convert.ChangeType(e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText(), t, CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(t))
                return e.ValueKind == JsonValueKind.String ? Resources.Load(e.GetString(), t) : null;
            if (t.IsArray)
            {
                JsonElement[] items = e.EnumerateArray().ToArray();
                Array a = Array.CreateInstance(t.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(Read(items[i], t.GetElementType()), i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (JsonElement item in e.EnumerateArray()) list.Add(Read(item, t.GetGenericArguments()[0]));
                return list;
            }
            object obj = New(t);
            Fill(obj, e);
            return obj;
        }
        #endregion
    }
}
