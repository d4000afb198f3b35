/*
 * Vector helpers that keep only the level (x, z) or the height part of a vector, plus random picks
 * of a point near a vector and of an item from a list.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Extensions
{
    public static Vector3 XZ(this Vector3 vector)
    {
        return new Vector3(vector.x, 0, vector.z);
    }

    public static Vector3 Y(this Vector3 vector)
    {
        return new Vector3(0, vector.y, 0);
    }

    // A random point of the level disc of that radius around the vector.
    public static Vector3 RandomizeXZ(this Vector3 vector, float radius)
    {
        float angle = Random.Range(0f, 2 * Mathf.PI);
        // A distance drawn evenly between 0 and radius puts as many points inside radius/2 as
        // beyond it, so points gather toward the centre.
        float distance = Random.Range(0f, radius);

        return vector + new Vector3(Mathf.Cos(angle) * distance, 0, Mathf.Sin(angle) * distance);
    }

    public static T RandomItem<T>(this IList<T> list)
    {
        // Unity's int Range excludes its upper bound, so a list of 3 gives index 0, 1 or 2.
        return list[Random.Range(0, list.Count)];
    }
}
