// Stand-in for Unity's math types (there is no engine on these machines): Vector3, Quaternion, Mathf, Keyframe
// and AnimationCurve, with Unity's conventions (left-handed, Euler applied Z, X, then Y; curves clamp outside keys).
using System;

namespace UnityEngine;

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

    public static Vector3 zero => new Vector3(0, 0, 0);

    public static Vector3 up => new Vector3(0, 1, 0);

    public static Vector3 right => new Vector3(1, 0, 0);

    public static Vector3 forward => new Vector3(0, 0, 1);

    public float magnitude => (float)Math.Sqrt(Dot(this, this));

    public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);

    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

    public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

    public static Vector3 ProjectOnPlane(Vector3 vector, Vector3 planeNormal)
    {
        float squared = Dot(planeNormal, planeNormal);
        return squared < 1e-10f ? vector : vector - planeNormal * (Dot(vector, planeNormal) / squared);
    }

    public override string ToString() => string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
}

public struct Quaternion
{
    public float x;
    public float y;
    public float z;
    public float w;

    public Quaternion(float x, float y, float z, float w)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    static Quaternion AngleAxis(float degrees, Vector3 axis)
    {
        double half = degrees * Math.PI / 360;
        Vector3 v = axis * (float)Math.Sin(half);
        return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
    }

    public static Quaternion Euler(float x, float y, float z)
    {
        return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
    }

    // Identity for a zero forward, as Unity gives after its warning.
    public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
    {
        // Unlike Unity, where upwards defaults to Vector3.up, every caller must pass it here.
        Vector3 f = forward.normalized;
        Vector3 r = Vector3.Cross(upwards, f).normalized;
        if (f.magnitude == 0 || r.magnitude == 0)
        {
            return identity;
        }
        Vector3 u = Vector3.Cross(f, r);
        var q = System.Numerics.Quaternion.CreateFromRotationMatrix(new System.Numerics.Matrix4x4(r.x, r.y, r.z, 0, u.x, u.y, u.z, 0, f.x, f.y, f.z, 0, 0, 0, 0, 1));
        return new Quaternion(q.X, q.Y, q.Z, q.W);
    }

    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

    public static Quaternion operator *(Quaternion a, Quaternion b)
    {
        return new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var axis = new Vector3(q.x, q.y, q.z);
        Vector3 t = Vector3.Cross(axis, v) * 2;
        return v + t * q.w + Vector3.Cross(axis, t);
    }
}

public static class Mathf
{
    public static int Max(int a, int b) => Math.Max(a, b);

    public static float Abs(float f) => Math.Abs(f);

    /// <summary>
    /// Unlike Unity's Mathf.Clamp, which only compares and never throws, Math.Clamp throws an
    /// ArgumentException when min is greater than max.
    /// </summary>
    public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);

    public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);

    public static int RoundToInt(float f) => (int)Math.Round(f);

    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

    public static float InverseLerp(float a, float b, float value) => a == b ? 0 : Clamp01((value - a) / (b - a));
}

public struct Keyframe
{
    public float time;
    public float value;

    public Keyframe(float time, float value)
    {
        this.time = time;
        this.value = value;
    }
}

[Serializable]
public class AnimationCurve
{
    public Keyframe[] keys;

    public AnimationCurve(params Keyframe[] keys)
    {
        this.keys = keys;
    }

    /// <summary>
    /// Cubic Hermite between the keys around time, with the zero tangents that Keyframe(time, value) gives;
    /// the first or last value outside them.
    /// </summary>
    public float Evaluate(float time)
    {
        if (keys.Length == 0)
        {
            return 0;
        }
        if (time <= keys[0].time)
        {
            return keys[0].value;
        }
        for (int i = 1; i < keys.Length; i++)
        {
            Keyframe a = keys[i - 1];
            Keyframe b = keys[i];
            if (time < b.time)
            {
                float s = (time - a.time) / (b.time - a.time);
                return a.value + (b.value - a.value) * s * s * (3 - 2 * s);
            }
        }
        return keys[keys.Length - 1].value;
    }
}
