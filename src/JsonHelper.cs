/*
 * Lets Unity's JsonUtility, which only reads objects at the top level, handle arrays by wrapping
 * them in an object with a single Items field.
 */
using UnityEngine;

public static class JsonHelper
{
    public static T[] ArrayFromJson<T>(string json)
    {
        Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(json);
        return wrapper.Items;
    }

    public static string ToJson<T>(T[] array)
    {
        Wrapper<T> wrapper = new Wrapper<T>();
        wrapper.Items = array;
        return JsonUtility.ToJson(wrapper);
    }

    public static string Wrap( string json ){
        // For example [1,2] becomes {"Items":[1,2]}, matching the Wrapper field name.
        return "{\"Items\":" + json + "}";
    }

    public static T[] WrapArrayFromJson<T>(string json)
    {
        return ArrayFromJson<T>(Wrap(json));
    }

    [System.Serializable]
    private class Wrapper<T>
    {
        public T[] Items;
    }
}
