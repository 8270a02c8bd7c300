/*
 * Lets Unity's JsonUtility, which cannot take a bare array, read and write arrays by wrapping them
 * in an object with one Items field. JSON given to FromJson must therefore have that shape, which
 * both ToJson overloads produce.
 */
using UnityEngine;
using System;


[Serializable]
public class ChessSave
{
    public string ChessNumber;
    public int chessSpriteNum;
}
public static class JsonHelper
{

    public static T[] FromJson<T>(string json)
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


    public static string ToJson<T>(T[] array, bool prettyprint)
    {
        Wrapper<T> wrapper = new Wrapper<T>();
        wrapper.Items = array;
        return JsonUtility.ToJson(wrapper, prettyprint);
    }


    [Serializable]
    private class Wrapper<T>
    {
        public T[] Items;
    }
}
