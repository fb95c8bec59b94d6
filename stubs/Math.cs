// A plain stand-in for the Unity engine: vectors, turns, colours and numbers. A turn about z is
// all this 2D game uses, so that is all a Quaternion holds.
using System;

namespace UnityEngine;

public struct Vector2
{
    public float x;
    public float y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

    /// <summary>
    /// At most maxDistanceDelta from current toward target, without passing it.
    /// </summary>
    public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
    {
        float dx = target.x - current.x;
        float dy = target.y - current.y;
        float distance = (float)Math.Sqrt(dx * dx + dy * dy);
        if (distance <= maxDistanceDelta || distance == 0)
        {
            return target;
        }
        return new Vector2(current.x + dx / distance * maxDistanceDelta, current.y + dy / distance * maxDistanceDelta);
    }
}

public struct Vector3
{
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
}

public struct Quaternion
{
    float degrees;

    public static Quaternion identity => new Quaternion();

    /// <summary>
    /// Only the turn about z is kept.
    /// </summary>
    public static Quaternion Euler(float x, float y, float z) => new Quaternion { degrees = (z % 360 + 360) % 360 };

    public static Quaternion Inverse(Quaternion q) => Euler(0, 0, -q.degrees);

    public Vector3 eulerAngles => new Vector3(0, 0, degrees);

    public static Quaternion operator *(Quaternion a, Quaternion b) => Euler(0, 0, a.degrees + b.degrees);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        double r = q.degrees * Math.PI / 180;
        return new Vector3((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)), v.z);
    }
}

public struct Color
{
    public float r;
    public float g;
    public float b;
    public float a;

    public Color(float r, float g, float b, float a = 1)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static Color white => new Color(1, 1, 1);
}

public struct Rect
{
    public float width;
    public float height;
}

public static class Mathf
{
    public static float Floor(float f) => (float)Math.Floor(f);
}

public static class Random
{
    static System.Random random = new System.Random();

    /// <summary>
    /// Both ends included.
    /// </summary>
    public static float Range(float min, float max) => min + (max - min) * (float)(random.Next() / (double)(int.MaxValue - 1));

    /// <summary>
    /// The upper end excluded.
    /// </summary>
    public static int Range(int min, int max) => random.Next(min, max);
}
