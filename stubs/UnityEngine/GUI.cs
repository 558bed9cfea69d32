// Stand-in for the Unity engine: the immediate-mode GUI, recorded instead of rendered.
using System.Collections.Generic;

namespace UnityEngine {
	// One recorded draw or label of the current GUI pass.
	public class GUIDraw {
		public string kind;
		public Rect rect;
		public string content;
		public Rect texCoords;
		public float alpha;
		public Color textColor;
		public float rotation;
	}

	public static class GUI {
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static List<GUIDraw> draws = new List<GUIDraw>();
		// Per open group: its rect on screen, and that rect clipped by the groups around it.
		static Stack<Rect> origins = new Stack<Rect>();
		static Stack<Rect> clips = new Stack<Rect>();

		internal static void BeginPass() {
			color = Color.white;
			matrix = Matrix4x4.identity;
			draws.Clear();
			origins.Clear();
			clips.Clear();
		}

		public static void DrawTexture(Rect position, Texture image) {
			DrawTextureWithTexCoords(position, image, new Rect(0f, 0f, 1f, 1f));
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) {
			Record("texture", position, image == null ? null : image.name, texCoords, color);
		}

		public static void Label(Rect position, string text) {
			Record("label", position, text, new Rect(), color);
		}

		public static void Label(Rect position, string text, GUIStyle style) {
			// Unity tints text by GUI.color, but here a given style's text colour is recorded
			// untinted, and GUI.color shows only in the recorded alpha.
			Record("label", position, text, new Rect(), style == null ? color : style.normal.textColor);
		}

		public static void BeginGroup(Rect position) {
			Rect screen = ToScreen(position);
			clips.Push(Clip(screen));
			origins.Push(screen);
		}

		public static void EndGroup() {
			origins.Pop();
			clips.Pop();
		}

		static Rect ToScreen(Rect r) {
			if (origins.Count > 0) {
				r.x += origins.Peek().x;
				r.y += origins.Peek().y;
			}
			return r;
		}

		static Rect Clip(Rect r) {
			if (clips.Count == 0) {
				return r;
			}
			Rect c = clips.Peek();
			float x0 = Mathf.Max(r.xMin, c.xMin), y0 = Mathf.Max(r.yMin, c.yMin);
			float x1 = Mathf.Min(r.xMax, c.xMax), y1 = Mathf.Min(r.yMax, c.yMax);
			return new Rect(x0, y0, Mathf.Max(0f, x1 - x0), Mathf.Max(0f, y1 - y0));
		}

		static void Record(string kind, Rect position, string content, Rect texCoords, Color textColor) {
			GUIDraw draw = new GUIDraw();
			draw.kind = kind;
			// Unity's GUI.matrix moves and scales what is drawn, but here the rect ignores the
			// matrix, which only supplies the recorded rotation.
			draw.rect = Clip(ToScreen(position));
			draw.content = content;
			draw.texCoords = texCoords;
			draw.alpha = color.a;
			draw.textColor = textColor;
			draw.rotation = Mathf.Atan2(matrix.m10, matrix.m00) * Mathf.Rad2Deg;
			draws.Add(draw);
		}
	}

	public static class GUIUtility {
		public static void RotateAroundPivot(float angle, Vector2 pivot) {
			Matrix4x4 to = Matrix4x4.identity, turn = Matrix4x4.identity, back = Matrix4x4.identity;
			to.m03 = pivot.x;
			to.m13 = pivot.y;
			back.m03 = -pivot.x;
			back.m13 = -pivot.y;
			float radians = angle * Mathf.Deg2Rad;
			turn.m00 = turn.m11 = Mathf.Cos(radians);
			turn.m10 = Mathf.Sin(radians);
			turn.m01 = -turn.m10;
			GUI.matrix = to * turn * back * GUI.matrix;
		}
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum TextClipping { Overflow, Clip }

	public class GUIStyleState {
		public Color textColor = Color.black;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
		public TextAnchor alignment;
		public TextClipping clipping;
		public Font font;
	}
}
