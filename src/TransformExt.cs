/*
 * Extension methods that replace one world-space axis of a Transform's position and keep the other
 * two. Position is a struct property, so each method builds a new Vector3 and assigns the whole
 * value back.
 */
using UnityEngine;

public static class TransformExt
{
    public static void SetPositionX(this Transform transform, float x)
    {
        transform.position = new Vector3(x, transform.position.y, transform.position.z);
    }

    public static void SetPositionY(this Transform transform, float y)
    {
        transform.position = new Vector3(transform.position.x, y, transform.position.z);
    }

    public static void SetPositionZ(this Transform transform, float z)
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, z);
    }
}
