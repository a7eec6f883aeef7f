// Stand-in of the Unity engine (not Unity's code): vectors, rotations, colours, rectangles, bounds,
// rays, Mathf and a seeded Random.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float iX, float iY) { x = iX; y = iY; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 operator -(Vector2 iA, Vector2 iB) { return new Vector2(iA.x - iB.x, iA.y - iB.y); }
		public static Vector2 operator /(Vector2 iA, float iD) { return new Vector2(iA.x / iD, iA.y / iD); }
		public static implicit operator Vector3(Vector2 iV) { return new Vector3(iV.x, iV.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float iX, float iY, float iZ) { x = iX; y = iY; z = iZ; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float lM = magnitude; return lM > 0 ? this / lM : zero; } }
		public static float Distance(Vector3 iA, Vector3 iB) { return (iA - iB).magnitude; }
		public static Vector3 Scale(Vector3 iA, Vector3 iB) { return new Vector3(iA.x * iB.x, iA.y * iB.y, iA.z * iB.z); }
		public static Vector3 operator +(Vector3 iA, Vector3 iB) { return new Vector3(iA.x + iB.x, iA.y + iB.y, iA.z + iB.z); }
		public static Vector3 operator -(Vector3 iA, Vector3 iB) { return new Vector3(iA.x - iB.x, iA.y - iB.y, iA.z - iB.z); }
		public static Vector3 operator -(Vector3 iA) { return new Vector3(-iA.x, -iA.y, -iA.z); }
		public static Vector3 operator *(Vector3 iA, float iF) { return new Vector3(iA.x * iF, iA.y * iF, iA.z * iF); }
		public static Vector3 operator /(Vector3 iA, float iD) { return new Vector3(iA.x / iD, iA.y / iD, iA.z / iD); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float iX, float iY, float iZ, float iW) { x = iX; y = iY; z = iZ; w = iW; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		static Quaternion Axis(float iDegrees, float iX, float iY, float iZ)
		{
			double lHalf = iDegrees * Math.PI / 360.0, lSin = Math.Sin(lHalf);
			return new Quaternion((float)(iX * lSin), (float)(iY * lSin), (float)(iZ * lSin), (float)Math.Cos(lHalf));
		}

		// Unity's order: z, then x, then y.
		public static Quaternion Euler(float iX, float iY, float iZ) { return Axis(iY, 0, 1, 0) * Axis(iX, 1, 0, 0) * Axis(iZ, 0, 0, 1); }
		public static Quaternion Inverse(Quaternion iQ) { return new Quaternion(-iQ.x, -iQ.y, -iQ.z, iQ.w); }

		public static Quaternion operator *(Quaternion iA, Quaternion iB)
		{
			return new Quaternion(
				iA.w * iB.x + iA.x * iB.w + iA.y * iB.z - iA.z * iB.y,
				iA.w * iB.y - iA.x * iB.z + iA.y * iB.w + iA.z * iB.x,
				iA.w * iB.z + iA.x * iB.y - iA.y * iB.x + iA.z * iB.w,
				iA.w * iB.w - iA.x * iB.x - iA.y * iB.y - iA.z * iB.z);
		}

		public static Vector3 operator *(Quaternion iQ, Vector3 iV)
		{
			Quaternion lR = iQ * new Quaternion(iV.x, iV.y, iV.z, 0) * Inverse(iQ);
			return new Vector3(lR.x, lR.y, lR.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float iR, float iG, float iB, float iA) { r = iR; g = iG; b = iB; a = iA; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color operator *(Color iC, float iF) { return new Color(iC.r * iF, iC.g * iF, iC.b * iF, iC.a * iF); }
		public static Color Lerp(Color iA, Color iB, float iT)
		{
			iT = Mathf.Clamp(iT, 0, 1);
			return new Color(iA.r + (iB.r - iA.r) * iT, iA.g + (iB.g - iA.g) * iT, iA.b + (iB.b - iA.b) * iT, iA.a + (iB.a - iA.a) * iT);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float iX, float iY, float iWidth, float iHeight) { x = iX; y = iY; width = iWidth; height = iHeight; }
	}

	// Only the 2D part that GUI.matrix needs: m00 m01 m03 / m10 m11 m13.
	public struct Matrix4x4
	{
		public float m00, m01, m03, m10, m11, m13;
		public static Matrix4x4 identity { get { return new Matrix4x4 { m00 = 1, m11 = 1 }; } }
		public static Matrix4x4 operator *(Matrix4x4 iA, Matrix4x4 iB)
		{
			return new Matrix4x4 {
				m00 = iA.m00 * iB.m00 + iA.m01 * iB.m10, m01 = iA.m00 * iB.m01 + iA.m01 * iB.m11, m03 = iA.m00 * iB.m03 + iA.m01 * iB.m13 + iA.m03,
				m10 = iA.m10 * iB.m00 + iA.m11 * iB.m10, m11 = iA.m10 * iB.m01 + iA.m11 * iB.m11, m13 = iA.m10 * iB.m03 + iA.m11 * iB.m13 + iA.m13 };
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 iOrigin, Vector3 iDirection) { origin = iOrigin; direction = iDirection.normalized; }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 iCenter, Vector3 iSize) { center = iCenter; size = new Vector3(Math.Abs(iSize.x), Math.Abs(iSize.y), Math.Abs(iSize.z)); }

		public bool IntersectRay(Ray iRay) { return Distance(iRay) >= 0; }

		internal bool Overlaps(Bounds iOther) { Vector3 lDepth = Overlap(iOther); return lDepth.x > 0 && lDepth.y > 0 && lDepth.z > 0; }

		// How deep the two boxes overlap on each axis; negative where they are apart.
		internal Vector3 Overlap(Bounds iOther)
		{
			Vector3 lGap = center - iOther.center, lReach = (size + iOther.size) / 2;
			return lReach - new Vector3(Math.Abs(lGap.x), Math.Abs(lGap.y), Math.Abs(lGap.z));
		}

		// Slab test: distance along the ray to the box, or -1 when it misses.
		internal float Distance(Ray iRay)
		{
			float lNear = 0, lFar = float.MaxValue;
			float[] lO = { iRay.origin.x, iRay.origin.y, iRay.origin.z }, lD = { iRay.direction.x, iRay.direction.y, iRay.direction.z };
			float[] lC = { center.x, center.y, center.z }, lS = { size.x / 2, size.y / 2, size.z / 2 };
			for (int i = 0; i < 3; ++i)
			{
				if (Math.Abs(lD[i]) < 1e-6f) { if (Math.Abs(lO[i] - lC[i]) > lS[i]) return -1; continue; }
				float lT1 = (lC[i] - lS[i] - lO[i]) / lD[i], lT2 = (lC[i] + lS[i] - lO[i]) / lD[i];
				lNear = Math.Max(lNear, Math.Min(lT1, lT2));
				lFar = Math.Min(lFar, Math.Max(lT1, lT2));
			}
			return lNear <= lFar ? lNear : -1;
		}
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public static float Min(float iA, float iB) { return Math.Min(iA, iB); }
		public static float Clamp(float iValue, float iMin, float iMax) { return Math.Max(iMin, Math.Min(iMax, iValue)); }
		public static int CeilToInt(float iValue) { return (int)Math.Ceiling(iValue); }
		public static int RoundToInt(float iValue) { return (int)Math.Round(iValue, MidpointRounding.ToEven); }
		public static float Lerp(float iA, float iB, float iT) { return iA + (iB - iA) * Clamp(iT, 0, 1); }
		public static float Pow(float iF, float iP) { return (float)Math.Pow(iF, iP); }
	}

	public static class Random
	{
		internal static System.Random generator = new System.Random(1);
		public static float value { get { return (float)generator.NextDouble(); } }
		public static float Range(float iMin, float iMax) { return iMin + (iMax - iMin) * value; }
	}
}
