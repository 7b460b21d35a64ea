// Stand-in for the XNA Framework 3.1 math types (Vector2/3/4, Matrix, Rectangle, Curve,
// PlayerIndex): only the members that the game calls, doing the real math.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex { One, Two, Three, Four }

    public struct Vector2
    {
        public float X, Y;

        public Vector2(float x, float y) { X = x; Y = y; }

        public static Vector2 Zero { get { return new Vector2(0, 0); } }

        public void Normalize()
        {
            float length = Length();
            X /= length;
            Y /= length;
        }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return (a - b).Length();
        }

        float Length() { return (float)Math.Sqrt(X * X + Y * Y); }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.X + b.X, a.Y + b.Y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.X - b.X, a.Y - b.Y); }
        public static Vector2 operator *(Vector2 v, float f) { return new Vector2(v.X * f, v.Y * f); }
    }

    public struct Vector3
    {
        public float X, Y, Z;

        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }
    }

    public struct Vector4
    {
        public float X, Y, Z, W;

        public Vector4(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }

        public static Vector4 Zero { get { return new Vector4(0, 0, 0, 0); } }
        public static Vector4 One { get { return new Vector4(1, 1, 1, 1); } }
    }

    /// <summary>Row-major 4x4 matrix for row vectors, as XNA uses.</summary>
    public struct Matrix
    {
        /// <summary>
        /// A default Matrix holds a null array in this stub, so multiplying it throws, whereas a
        /// default XNA Matrix is a zero matrix that multiplies normally.
        /// </summary>
        readonly float[] m;

        Matrix(float[] values) { m = values; }

        static Matrix Diagonal(float x, float y, float z)
        {
            return new Matrix(new float[] { x, 0, 0, 0, 0, y, 0, 0, 0, 0, z, 0, 0, 0, 0, 1 });
        }

        public static Matrix CreateTranslation(float x, float y, float z)
        {
            Matrix t = Diagonal(1, 1, 1);
            t.m[12] = x; t.m[13] = y; t.m[14] = z;
            return t;
        }

        public static Matrix CreateScale(float x, float y, float z) { return Diagonal(x, y, z); }

        public static Matrix CreateOrthographicOffCenter(float left, float right, float bottom, float top, float zNear, float zFar)
        {
            Matrix o = Diagonal(2 / (right - left), 2 / (top - bottom), 1 / (zNear - zFar));
            o.m[12] = (left + right) / (left - right);
            o.m[13] = (top + bottom) / (bottom - top);
            o.m[14] = zNear / (zNear - zFar);
            return o;
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            float[] p = new float[16];
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    for (int k = 0; k < 4; k++)
                        p[r * 4 + c] += a.m[r * 4 + k] * b.m[k * 4 + c];
            return new Matrix(p);
        }
    }

    public struct Rectangle
    {
        public int X, Y, Width, Height;

        public Rectangle(int x, int y, int width, int height) { X = x; Y = y; Width = width; Height = height; }

        public int Bottom { get { return Y + Height; } }
    }

    public class CurveKey
    {
        public float Position { get; private set; }
        public float Value { get; private set; }

        public CurveKey(float position, float value) { Position = position; Value = value; }
    }

    public class CurveKeyCollection : List<CurveKey>
    {
        /// <summary>Keys stay sorted by position.</summary>
        public new void Add(CurveKey key)
        {
            int i = FindIndex(k => k.Position > key.Position);
            Insert(i < 0 ? Count : i, key);
        }
    }

    /// <summary>Linear between keys, held constant before the first key and after the last.</summary>
    public class Curve
    {
        public CurveKeyCollection Keys { get; } = new CurveKeyCollection();

        /// <summary>
        /// XNA evaluates between keys as a cubic Hermite spline using each key's tangents and
        /// continuity; this stub interpolates linearly and ignores both.
        /// </summary>
        public float Evaluate(float position)
        {
            if (Keys.Count == 0)
                return 0;
            if (position <= Keys[0].Position)
                return Keys[0].Value;
            for (int i = 1; i < Keys.Count; i++)
            {
                CurveKey a = Keys[i - 1], b = Keys[i];
                if (position <= b.Position)
                    return a.Value + (b.Value - a.Value) * (position - a.Position) / (b.Position - a.Position);
            }
            return Keys[Keys.Count - 1].Value;
        }
    }
}
