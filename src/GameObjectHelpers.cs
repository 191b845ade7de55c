/*
 * Gathers, from every active GameObject the scene search returns, all components implementing
 * interface T by calling GetInterfaces on each; a non-interface T throws before any search.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameObjectHelpers
{
    public static T[] GetAllInterfaces<T>()
    {
        if(!typeof(T).IsInterface) {
            throw new SystemException("Specified type is not an interface!");
        }

        GameObject[] array = (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
        List<T> returnList = new List<T>();
        foreach (GameObject go in array)
        {
            T[] list = go.GetInterfaces<T>();
            returnList.AddRange(list);
        }
        return returnList.ToArray();
    }
}
