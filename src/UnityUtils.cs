/*
 * Deep-copies an object by reflection: a shallow MemberwiseClone first, then each instance field,
 * public or not, is overwritten with a recursive clone of its value.
 */
using System.Reflection;

/// <summary>
/// Object helpers: CloneObject makes a deep copy that keeps the object's runtime type.
/// </summary>
public static class UnityUtils
{
    private static readonly MethodInfo mMemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

    public static T CloneObject<T>(T aObject)
    {
        return (T)Clone(aObject);
    }

    private static object Clone(object aObject)
    {
        // Null, strings and value types end the recursion and are returned as they are.
        if (aObject == null || aObject is string || aObject.GetType().IsValueType)
        {
            return aObject;
        }

        // MemberwiseClone keeps the runtime type, so the cast in CloneObject succeeds for
        // subclasses.
        object lClone = mMemberwiseClone.Invoke(aObject, null);
        foreach (FieldInfo lField in aObject.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            lField.SetValue(lClone, Clone(lField.GetValue(aObject)));
        }
        return lClone;
    }
}
