// Part of the engine stand-in (not Unity's code): the Newtonsoft.Json rules for engine data. Members are public
// fields and [SerializeField] fields (and public settable properties unless fieldsOnly); a string in a Sprite,
// AudioClip, TextAsset or GameObject member is a Resources path; Vector2/Vector3/Vector2Int/Color may be
// written as arrays ([x, y], [r, g, b, a]) or objects ({"x": 1, "y": 2}).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    internal sealed class UnityContractResolver : DefaultContractResolver
    {
        readonly bool m_fieldsOnly;
        public UnityContractResolver(bool fieldsOnly) { m_fieldsOnly = fieldsOnly; }

        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            var list = new List<JsonProperty>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && list.All(p => p.PropertyName != f.Name))
                        list.Add(Writable(CreateProperty(f, memberSerialization)));
                if (!m_fieldsOnly)
                    foreach (var p in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                        if (p.SetMethod != null && p.SetMethod.IsPublic && p.GetIndexParameters().Length == 0 && list.All(x => x.PropertyName != p.Name))
                            list.Add(Writable(CreateProperty(p, memberSerialization)));
            }
            return list;
        }

        static JsonProperty Writable(JsonProperty p)
        {
            p.Readable = p.Writable = true;
            return p;
        }

        protected override JsonContract CreateContract(Type objectType)
        {
            var contract = base.CreateContract(objectType);
            if (objectType == typeof(Sprite) || objectType == typeof(AudioClip) || objectType == typeof(TextAsset) || objectType == typeof(GameObject))
                contract.Converter = AssetConverter.Instance;
            else if (objectType == typeof(Vector2) || objectType == typeof(Vector3) || objectType == typeof(Vector2Int) || objectType == typeof(Color))
                contract.Converter = VectorConverter.Instance;
            return contract;
        }

        sealed class AssetConverter : JsonConverter
        {
            public static readonly AssetConverter Instance = new AssetConverter();
            public override bool CanConvert(Type objectType) => true;
            public override bool CanWrite => false;
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
                => reader.TokenType == JsonToken.String ? Resources.LoadAsset((string)reader.Value, objectType) : null;
        }

        sealed class VectorConverter : JsonConverter
        {
            public static readonly VectorConverter Instance = new VectorConverter();
            public override bool CanConvert(Type objectType) => true;
            public override bool CanWrite => false;
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                var token = JToken.Load(reader);
                bool color = objectType == typeof(Color);
                var names = color ? new[] { "r", "g", "b", "a" } : new[] { "x", "y", "z" };
                var v = new float[4];
                v[3] = 1;
                for (int i = 0; i < names.Length; i++)
                {
                    var item = token is JArray a ? (i < a.Count ? a[i] : null) : token[names[i]];
                    if (item != null) v[i] = (float)item;
                }
                if (objectType == typeof(Vector2)) return new Vector2(v[0], v[1]);
                if (objectType == typeof(Vector3)) return new Vector3(v[0], v[1], v[2]);
                if (objectType == typeof(Vector2Int)) return new Vector2Int((int)v[0], (int)v[1]);
                return new Color(v[0], v[1], v[2], v[3]);
            }
        }
    }
}
