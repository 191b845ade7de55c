// Stand-in for UnityEngine.JsonUtility (Unity engine): public and [SerializeField] fields through System.Text.Json.
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private sealed class ObjectReferenceConverter : JsonConverter<Object>
        {
            public override Object Read(ref Utf8JsonReader aReader, Type aType, JsonSerializerOptions aOptions)
            {
                aReader.Skip();
                return null;
            }

            public override void Write(Utf8JsonWriter aWriter, Object aValue, JsonSerializerOptions aOptions)
            {
                aWriter.WriteStartObject();
                aWriter.WriteNumber("instanceID", aValue ? aValue.GetInstanceID() : 0);
                aWriter.WriteEndObject();
            }
        }

        private static readonly JsonSerializerOptions sOptions = MakeOptions(false);
        private static readonly JsonSerializerOptions sPrettyOptions = MakeOptions(true);

        private static JsonSerializerOptions MakeOptions(bool aPretty)
        {
            DefaultJsonTypeInfoResolver lResolver = new DefaultJsonTypeInfoResolver();
            lResolver.Modifiers.Add(UseSerializedFields);
            JsonSerializerOptions lOptions = new JsonSerializerOptions
            {
                IncludeFields = true,
                WriteIndented = aPretty,
                IndentSize = 4,
                NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
                TypeInfoResolver = lResolver
            };
            lOptions.Converters.Add(new ObjectReferenceConverter());
            return lOptions;
        }

        internal static bool IsSerialized(FieldInfo aField)
        {
            if (aField.IsStatic || aField.IsInitOnly || aField.IsLiteral || aField.IsDefined(typeof(NonSerializedAttribute), false))
            {
                return false;
            }
            return aField.IsPublic || aField.IsDefined(typeof(SerializeField), true);
        }

        // Keeps only serialized fields (as the engine does) and lets types without a public constructor be created.
        private static void UseSerializedFields(JsonTypeInfo aInfo)
        {
            if (aInfo.Kind != JsonTypeInfoKind.Object || aInfo.Type.Namespace == "System" || aInfo.Type.IsPrimitive)
            {
                return;
            }
            aInfo.Properties.Clear();
            for (Type lType = aInfo.Type; lType != null && lType != typeof(object) && lType != typeof(Object); lType = lType.BaseType)
            {
                foreach (FieldInfo lField in lType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(lField))
                    {
                        continue;
                    }
                    JsonPropertyInfo lProperty = aInfo.CreateJsonPropertyInfo(lField.FieldType, lField.Name);
                    lProperty.Get = aTarget => lField.GetValue(aTarget);
                    lProperty.Set = (aTarget, aValue) => lField.SetValue(aTarget, aValue);
                    aInfo.Properties.Add(lProperty);
                }
            }
            if (aInfo.CreateObject == null && !aInfo.Type.IsAbstract && !aInfo.Type.IsInterface)
            {
                Type lType = aInfo.Type;
                // Any non-abstract type can be created here, including MonoBehaviour and
                // ScriptableObject subclasses, whereas Unity's FromJson throws an
                // ArgumentException for types derived from UnityEngine.Object.
                aInfo.CreateObject = () => Activator.CreateInstance(lType, true);
            }
        }

        public static string ToJson(object aObject)
        {
            return ToJson(aObject, false);
        }

        public static string ToJson(object aObject, bool aPrettyPrint)
        {
            if (aObject == null)
            {
                return "";
            }
            return JsonSerializer.Serialize(aObject, aObject.GetType(), aPrettyPrint ? sPrettyOptions : sOptions);
        }

        public static T FromJson<T>(string aJson)
        {
            return (T)FromJson(aJson, typeof(T));
        }

        public static object FromJson(string aJson, Type aType)
        {
            if (string.IsNullOrEmpty(aJson))
            {
                return null;
            }
            return JsonSerializer.Deserialize(aJson, aType, sOptions);
        }
    }
}
