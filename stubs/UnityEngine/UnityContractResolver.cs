// Part of the engine stand-in (not Unity's code): the Newtonsoft.Json rules for engine data. Members are public
// fields; a string in a Sprite, AudioClip or GameObject member is a Resources path.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    internal sealed class UnityContractResolver : DefaultContractResolver
    {
        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            var list = new List<JsonProperty>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                // Only public fields get values here, whereas Unity's serializer also fills
                // private fields marked with SerializeField.
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && list.All(p => p.PropertyName != f.Name))
                        list.Add(Writable(CreateProperty(f, memberSerialization)));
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
            if (objectType == typeof(Sprite) || objectType == typeof(AudioClip) || objectType == typeof(GameObject))
                contract.Converter = AssetConverter.Instance;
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
    }
}
