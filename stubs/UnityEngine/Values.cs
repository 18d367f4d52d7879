// A stand-in for the Unity engine, not Unity: the value types and math helpers that Solrotro's scripts use.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float theX, float theY)
        {
            x = theX;
            y = theY;
        }

        public static Vector2 zero => new Vector2(0f, 0f);

        public static implicit operator Vector3(Vector2 theValue) => new Vector3(theValue.x, theValue.y, 0f);

        public static implicit operator Vector2(Vector3 theValue) => new Vector2(theValue.x, theValue.y);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float theX, float theY, float theZ)
        {
            x = theX;
            y = theY;
            z = theZ;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float b) => new Vector3(a.x * b, a.y * b, a.z * b);
    }

    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float theX, float theY, float theZ, float theW)
        {
            x = theX;
            y = theY;
            z = theZ;
            w = theW;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float theR, float theG, float theB, float theA = 1f)
        {
            r = theR;
            g = theG;
            b = theB;
            a = theA;
        }

        public static Color Lerp(Color theFrom, Color theTo, float theRate)
        {
            float t = Math.Clamp(theRate, 0f, 1f);
            return new Color(theFrom.r + (theTo.r - theFrom.r) * t, theFrom.g + (theTo.g - theFrom.g) * t,
                theFrom.b + (theTo.b - theFrom.b) * t, theFrom.a + (theTo.a - theFrom.a) * t);
        }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte theR, byte theG, byte theB, byte theA)
        {
            r = theR;
            g = theG;
            b = theB;
            a = theA;
        }

        public static implicit operator Color(Color32 theValue) => new Color(theValue.r / 255f, theValue.g / 255f, theValue.b / 255f, theValue.a / 255f);
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float theX, float theY, float theWidth, float theHeight)
        {
            x = theX;
            y = theY;
            width = theWidth;
            height = theHeight;
        }
    }

    public static class Mathf
    {
        public static int Clamp(int theValue, int theMin, int theMax) => Math.Clamp(theValue, theMin, theMax);

        public static int RoundToInt(float theValue) => (int)Math.Round(theValue);

        public static float Pow(float theBase, float thePower) => MathF.Pow(theBase, thePower);

        public static float Max(float a, float b) => Math.Max(a, b);

        public static int Abs(int theValue) => Math.Abs(theValue);
    }

    public static class Random
    {
        private static System.Random itsRandom = new System.Random();

        // The maximum is excluded
        public static int Range(int theMin, int theMax) => itsRandom.Next(theMin, theMax);

        /// <summary>
        /// Unlike Unity, which seeds its own generator, this stub starts a new System.Random from
        /// the seed, so a given seed repeats runs here but does not give the numbers Unity would
        /// give for it.
        /// </summary>
        public static void InitState(int theSeed)
        {
            itsRandom = new System.Random(theSeed);
        }
    }

    public static class Time
    {
        // A frame is a fixed 1/60 s of game time
        public static float deltaTime => 1f / 60f;

        /// <summary>
        /// Unlike Unity, where time follows the real clock, this stub derives time from the frame
        /// count alone: 120 frames read as 2 seconds, however long they took to run.
        /// </summary>
        public static float time => frameCount / 60f;

        public static int frameCount { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float itsSeconds;

        public WaitForSeconds(float theSeconds)
        {
            itsSeconds = theSeconds;
        }
    }
}
