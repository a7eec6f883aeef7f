// Stand-in of the Unity engine (not Unity's code): immediate-mode GUI that records each label of the
// frame (text, rect, font size and rotation) for the host; there is no renderer.
using System;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Font : Object
	{
		public int fontSize { get; internal set; }
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyle() { }
		public GUIStyle(GUIStyle iOther) { font = iOther.font; fontSize = iOther.fontSize; alignment = iOther.alignment; normal.textColor = iOther.normal.textColor; }
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;

		/// <summary>
		/// In this stub, a label with no style gets a blank style with font size 0. Unity uses the
		/// current skin's label style.
		/// </summary>
		public static void Label(Rect iRect, string iText) { Label(iRect, iText, new GUIStyle()); }

		public static void Label(Rect iRect, string iText, GUIStyle iStyle)
		{
			float lAngle = (float)(Math.Atan2(matrix.m10, matrix.m00) * 180.0 / Math.PI), lX = iRect.x + iRect.width / 2, lY = iRect.y + iRect.height / 2;
			Vector2 lCenter = new Vector2(matrix.m00 * lX + matrix.m01 * lY + matrix.m03, matrix.m10 * lX + matrix.m11 * lY + matrix.m13);
			Host.labels.Add(new Host.Label { text = iText, rect = iRect, center = lCenter, fontSize = iStyle.fontSize, angle = (float)(Math.Round(lAngle) + 360) % 360 });
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float iAngle, Vector2 iPivot)
		{
			double lRadians = iAngle * Math.PI / 180.0;
			float lCos = (float)Math.Cos(lRadians), lSin = (float)Math.Sin(lRadians);
			var lRotation = new Matrix4x4 { m00 = lCos, m01 = -lSin, m10 = lSin, m11 = lCos,
				m03 = iPivot.x - lCos * iPivot.x + lSin * iPivot.y, m13 = iPivot.y - lSin * iPivot.x - lCos * iPivot.y };
			GUI.matrix = lRotation * GUI.matrix;
		}
	}
}
