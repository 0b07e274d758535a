/*
 * Extension helpers on Vector3 that return a changed copy: per-axis replace, scale or add,
 * component-wise multiply, rounding, absolute values and approximate equality, plus a uniform
 * constructor. Vector3 is a struct passed by value, so Abs and the others change only their own
 * copy and leave the caller's vector untouched.
 */
using UnityEngine;

public static class Vector3Ext
{
    public static Vector3 WithIntValues(this Vector3 vector)
    {
        // Mathf.Round sends halves to the even neighbour, so (0.5, 1.5, 2.5) becomes (0, 2, 2).
        return new Vector3(Mathf.Round(vector.x), Mathf.Round(vector.y), Mathf.Round(vector.z));
    }

    public static Vector3 ChangeX(this Vector3 vector, float x)
    {
        return new Vector3(x, vector.y, vector.z);
    }

    public static Vector3 ChangeY(this Vector3 vector, float y)
    {
        return new Vector3(vector.x, y, vector.z);
    }

    public static Vector3 ChangeZ(this Vector3 vector, float z)
    {
        return new Vector3(vector.x, vector.y, z);
    }

    public static Vector3 MultiplyX(this Vector3 vector, float x)
    {
        return new Vector3(vector.x * x, vector.y, vector.z);
    }

    public static Vector3 MultiplyY(this Vector3 vector, float y)
    {
        return new Vector3(vector.x, vector.y * y, vector.z);
    }

    public static Vector3 MultiplyZ(this Vector3 vector, float z)
    {
        return new Vector3(vector.x, vector.y, vector.z * z);
    }

    public static Vector3 Multiply(this Vector3 vector, Vector3 other)
    {
        return new Vector3(vector.x * other.x, vector.y * other.y, vector.z * other.z);
    }

    public static Vector3 AddX(this Vector3 vector, float x)
    {
        return new Vector3(vector.x + x, vector.y, vector.z);
    }

    public static Vector3 AddY(this Vector3 vector, float y)
    {
        return new Vector3(vector.x, vector.y + y, vector.z);
    }

    public static Vector3 AddZ(this Vector3 vector, float z)
    {
        return new Vector3(vector.x, vector.y, vector.z + z);
    }

    public static bool Approximately(this Vector3 vector, Vector3 second)
    {
        // All three axes must pass Mathf.Approximately, whose tolerance is tiny, so small drift
        // from arithmetic can still make this false.
        return Mathf.Approximately(vector.x, second.x) && Mathf.Approximately(vector.y, second.y) &&
             Mathf.Approximately(vector.z, second.z);
    }

    public static Vector3 Abs(this Vector3 vector)
    {
        vector.x = Mathf.Abs(vector.x);
        vector.y = Mathf.Abs(vector.y);
        vector.z = Mathf.Abs(vector.z);
        return vector;
    }

    public static Vector3 Vector3FromFloat(float value)
    {
        // A value of 2 gives (2, 2, 2), for example a uniform scale.
        return new Vector3(value, value, value);
    }
}
