/*
 * Reads JSON text into objects with LitJson. PopulateObject fills public fields by looking up each
 * field name as a top-level key and converting the value by field type. DynamicToObject calls the
 * generic JsonMapper.ToObject for a type known only at run time, through a MethodInfo that
 * Initialize must find first; Initialized reports whether it has.
 */
using System;
using System.Reflection;
using LitJson;
using UnityEngine;

public class JsonUtil
{
    private static Boolean mInitialized = false;
    static MethodInfo mToObjectMethod;

    public static void Initialize()
    {
        // Selects the generic overload whose first parameter is a string.
        mToObjectMethod = Array.Find(typeof(JsonMapper).GetMethods(BindingFlags.Static | BindingFlags.Public),
                            meth => meth.Name == "ToObject" && meth.GetParameters()[0].ParameterType == typeof(string) && meth.IsGenericMethod);
        mInitialized = true;
    }

    public static void PopulateObject(ref object aObj, string aData)
    {
        // Only public instance fields are filled; the ref lets a caller see changes made to a
        // boxed value type.
        FieldInfo[] wFields = aObj.GetType().GetFields();

        foreach (FieldInfo wField in wFields)
        {
            // The whole JSON text is parsed again for each field; a missing key leaves the field
            // unchanged, as does a field type not listed below.
            String wValue = GetTokenValue(wField.Name, aData);
            if (wValue != null)
            {
                if (wField.FieldType == typeof(Single))
                {
                    wField.SetValue(aObj, Single.Parse(wValue));
                }
                else if (wField.FieldType == typeof(Int32))
                {
                    wField.SetValue(aObj, Int32.Parse(wValue));
                }
                else if (wField.FieldType == typeof(String))
                {
                    wField.SetValue(aObj, wValue);
                }
                else if (wField.FieldType == typeof(SerializableVector2))
                {
                    wField.SetValue(aObj, JsonMapper.ToObject<SerializableVector2>(wValue));
                }
                else if (wField.FieldType == typeof(SerializableVector3))
                {
                    wField.SetValue(aObj, JsonMapper.ToObject<SerializableVector3>(wValue));
                }
                else if (wField.FieldType == typeof(SerializableQuaternion))
                {
                    wField.SetValue(aObj, JsonMapper.ToObject<SerializableQuaternion>(wValue));
                }
                else if (wField.FieldType == typeof(Boolean))
                {
                    wField.SetValue(aObj, Boolean.Parse(wValue));
                }
            }
        }
    }

    public static object DynamicToObject(Type aDynamicType, String aData)
    {
        return mToObjectMethod.MakeGenericMethod(new[] { aDynamicType }).Invoke(null, new object[] { aData });
    }

    public static Boolean Initialized
    {
        get
        {
            return mInitialized;
        }
    }

    public static string GetTokenValue(string token, string data)
    {
        try
        {
            // Only the top-level key counts; an object value is handed on as its JSON text.
            JsonData values = JsonMapper.ToObject(data);
            // A key with a JSON null value counts as missing; non-object values, arrays included,
            // come back through ToString.
            if (values.ContainsKey(token) && values[token] != null)
                return values[token].IsObject ? values[token].ToJson() : values[token].ToString();
        }
        catch (Exception ex)
        {
            // Malformed JSON is logged and treated as a missing key.
            Debug.Log(ex.Message);
            return null;
        }

        return null;
    }
}
