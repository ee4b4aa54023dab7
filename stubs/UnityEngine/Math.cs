// Stand-in for the Unity engine's math and colour types: Vector3, Quaternion, Mathf, Color, Color32
// and Rect. Rotations are handed on to System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public float sqrMagnitude => x * x + y * y + z * z;

        public void Normalize()
        {
            float m = MathF.Sqrt(sqrMagnitude);
            this = m > 1e-5f ? this * (1 / m) : zero;
        }

        public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a - b).sqrMagnitude);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
    }

    public struct Quaternion
    {
        N.Quaternion q;
        const float Rad = MathF.PI / 180;

        Quaternion(N.Quaternion q) { this.q = q; }

        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        // Unity's order: z, then x, then y, which is System.Numerics' roll, pitch, yaw.
        public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));
        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        // Faces along forward with the world's up kept up.
        public static Quaternion LookRotation(Vector3 forward) => forward.sqrMagnitude == 0 ? identity
            : Euler(-MathF.Asin(forward.y / MathF.Sqrt(forward.sqrMagnitude)) / Rad, MathF.Atan2(forward.x, forward.z) / Rad, 0);

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp(t, 0, 1)));
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
        public static Vector3 operator *(Quaternion r, Vector3 v)
        {
            N.Vector3 t = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), r.q);
            return new Vector3(t.X, t.Y, t.Z);
        }
        internal Quaternion Inverse() => new Quaternion(N.Quaternion.Inverse(q));

        public Vector3 eulerAngles => new Vector3(
            Degrees(MathF.Asin(Mathf.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1))),
            Degrees(MathF.Atan2(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y))),
            Degrees(MathF.Atan2(2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z))));

        static float Degrees(float radians) => (radians / Rad + 360) % 360;
    }

    public static class Mathf
    {
        /// <summary>
        /// Math.Clamp throws when min exceeds max, whereas Unity's Mathf.Clamp returns a value.
        /// </summary>
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);

        public static float LerpAngle(float a, float b, float t)
        {
            float delta = ((b - a) % 360 + 360) % 360;
            return Lerp(a, a + (delta > 180 ? delta - 360 : delta), t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white => new Color(1, 1, 1, 1);
        public override string ToString() => FormattableString.Invariant($"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})");
    }

    public struct Color32
    {
        readonly byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public struct Rect
    {
        /// <summary>
        /// The values are discarded, so the rect has no position or size, unlike Unity's.
        /// </summary>
        public Rect(float x, float y, float width, float height) { }
    }
}
