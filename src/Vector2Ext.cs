/*
 * Extension helpers on Vector2 that return a changed copy: per-axis replace, scale or add,
 * component-wise multiply, rounding, absolute values and approximate equality, plus two static
 * constructors. Vector2 is a struct passed by value, so none of them alters the caller's vector.
 */
using UnityEngine;

public static class Vector2Ext
{
    public static Vector2 WithIntValues(this Vector2 vector)
    {
        // Mathf.Round sends halves to the even neighbour, so (2.5, 3.5) becomes (2, 4).
        return new Vector2(Mathf.Round(vector.x), Mathf.Round(vector.y));
    }

    public static Vector2 ChangeX(this Vector2 vector, float x)
    {
        return new Vector2(x, vector.y);
    }

    public static Vector2 ChangeY(this Vector2 vector, float y)
    {
        return new Vector2(vector.x, y);
    }

    public static Vector2 MultiplyX(this Vector2 vector, float x)
    {
        return new Vector2(vector.x * x, vector.y);
    }

    public static Vector2 MultiplyY(this Vector2 vector, float y)
    {
        return new Vector2(vector.x, vector.y * y);
    }

    public static Vector2 Multiply(this Vector2 vector, Vector2 other)
    {
        return new Vector2(vector.x * other.x, vector.y * other.y);
    }

    public static Vector2 AddX(this Vector2 vector, float x)
    {
        return new Vector2(vector.x + x, vector.y);
    }

    public static Vector2 AddY(this Vector2 vector, float y)
    {
        return new Vector2(vector.x, vector.y + y);
    }

    public static bool Approximately(this Vector2 vector, Vector2 second)
    {
        // Each axis is compared with Mathf.Approximately, which allows only a tiny float
        // tolerance, not a distance threshold.
        return Mathf.Approximately(vector.x, second.x) && Mathf.Approximately(vector.y, second.y);
    }

    public static Vector2 Abs(this Vector2 vector)
    {
        vector.x = Mathf.Abs(vector.x);
        vector.y = Mathf.Abs(vector.y);
        return vector;
    }

    //  Convert an angle to a direction
    //  angle in radian
    public static Vector2 Direction2DFromAngle(float angle)
    {
        Vector2 dir;
        // The angle is in radians and is measured from the +x axis toward +y, giving a unit
        // vector: π/2 gives (0, 1).
        dir.x = Mathf.Cos(angle);
        dir.y = Mathf.Sin(angle);
        return dir;
    }

    public static Vector2 Vector2FromFloat(float value)
    {
        // A value of 3 gives (3, 3).
        return new Vector2(value, value);
    }
}
