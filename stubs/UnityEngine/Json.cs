// Stand-in for Unity's serialization: JsonUtility (backed by Newtonsoft.Json) and the field copy used by Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's JsonUtility on top of Newtonsoft.Json, with a contract resolver that picks
    /// fields by Unity's serialization rules, and gives Instantiate the same field list for its
    /// deep copy.
    /// </summary>
    public static class JsonUtility
    {
        // null for empty or malformed JSON.
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrWhiteSpace(json)) return default(T);
            // On malformed JSON Unity throws an ArgumentException, while this returns the default
            // value instead.
            try { return JsonConvert.DeserializeObject<T>(json, Serialization.settings); }
            catch (JsonException) { return default(T); }
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrWhiteSpace(json)) return;
            try { JsonConvert.PopulateObject(json, objectToOverwrite, Serialization.settings); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
        }

        public static string ToJson(object obj)
        {
            return obj == null ? "" : JsonConvert.SerializeObject(obj, Formatting.None, Serialization.settings);
        }
    }

    // Unity's rules: instance fields that are public or [SerializeField], not readonly or [NonSerialized], of a
    // serializable type (primitive, string, enum, Unity struct, Object reference, [Serializable] class, array or List of those).
    internal static class Serialization
    {
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
        internal static readonly Dictionary<(Type, string), Object> assets = new Dictionary<(Type, string), Object>();
        internal static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new Resolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };

        internal static FieldInfo[] Fields(Type type)
        {
            if (fields.TryGetValue(type, out var r)) return r;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(ValueType) && t != typeof(Object) && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                list.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType)));
            return fields[type] = list.ToArray();
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsValueType && t.Namespace == "UnityEngine") return true;
            return !t.IsAbstract && !t.IsInterface && !(t.Namespace ?? "").StartsWith("System")
                && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
        }

        static Type Element(Type t) { return t.IsArray ? t.GetElementType() : t.IsGenericType ? t.GetGenericArguments()[0] : t; }

        // Asset types (not GameObject, Component or ScriptableObject) are written in JSON as their name.
        static bool IsAsset(Type t)
        {
            return typeof(Object).IsAssignableFrom(t) && !typeof(GameObject).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t)
                && !typeof(ScriptableObject).IsAssignableFrom(t);
        }

        // One blank placeholder per type and name. A TextAsset takes its text from Resources/<name>[.txt|.csv|.json] when present.
        internal static Object Asset(Type type, string name)
        {
            if (assets.TryGetValue((type, name), out var a)) return a;
            if (type == typeof(TextAsset))
            {
                var f = new[] { "", ".txt", ".csv", ".json" }.Select(e => Path.Combine(AppContext.BaseDirectory, "Resources", name + e)).FirstOrDefault(File.Exists);
                a = new TextAsset(f == null ? "" : File.ReadAllText(f));
            }
            else a = (Object)Activator.CreateInstance(type, true);
            a.name = name;
            return assets[(type, name)] = a;
        }

        internal static void Copy(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, Value(f.GetValue(from), map));
        }

        static object Value(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
            var t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Array a)
            {
                var r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Value(a.GetValue(i), map), i);
                return r;
            }
            if (v is IList l)
            {
                var r = (IList)Activator.CreateInstance(t);
                foreach (var x in l) r.Add(Value(x, map));
                return r;
            }
            var c = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            Copy(v, c, map);
            return c;
        }

        sealed class Resolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) { return Fields(objectType).Cast<MemberInfo>().ToList(); }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                var e = Element(p.PropertyType);
                // GameObject and Component references, alone or in arrays and lists, are left out
                // of JSON entirely here, whereas Unity's JsonUtility writes them as instance IDs.
                p.Ignored = typeof(GameObject).IsAssignableFrom(e) || typeof(Component).IsAssignableFrom(e);
                return p;
            }

            protected override JsonContract CreateContract(Type objectType)
            {
                var c = base.CreateContract(objectType);
                if (IsAsset(objectType)) c.Converter = new AssetConverter();
                else if (typeof(ScriptableObject).IsAssignableFrom(objectType)) c.DefaultCreator = () => ScriptableObject.CreateInstance(objectType);
                return c;
            }
        }

        sealed class AssetConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) { return IsAsset(objectType); }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.String) return Asset(objectType, (string)reader.Value);
                reader.Skip();
                return null;
            }

            /// <summary>
            /// Assets are written by name here; Unity's JsonUtility writes an object holding an
            /// instance ID instead.
            /// </summary>
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { writer.WriteValue(((Object)value).name); }
        }
    }
}
