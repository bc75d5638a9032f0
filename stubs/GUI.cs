// Stand-in for the Unity engine: immediate-mode GUI. Each call is kept in Host.drawn so a host can
// read what the frame showed; a Button is true in the frame the host clicks inside its rect.
namespace UnityEngine {
	public class Texture : Object {
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class Font : Object {
	}

	public class GUIStyleState {
		public Color textColor = new Color(0f, 0f, 0f, 1f);
	}

	public class GUIStyle {
		public string name = "";
		public int fontSize;
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object {
		public GUIStyle[] customStyles = new GUIStyle[0];
	}

	/// <summary>One GUI call of a frame: kind is "Label", "Button" or "DrawTexture".</summary>
	public struct Drawn {
		public string kind;
		public Rect rect;
		public string text;
		public Texture texture;
		public GUIStyle style;
		public Color color;
	}

	public static class GUI {
		public static Color color = Color.white;
		public static int depth;
		public static GUISkin skin;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		internal static Vector2? click;

		static void Keep(string kind, Rect rect, string text, Texture texture, GUIStyle style) {
			Host.drawn.Add(new Drawn { kind = kind, rect = rect, text = text, texture = texture, style = style, color = color });
		}

		/// <summary>The first button drawn under the click takes it.</summary>
		public static bool Button(Rect position, string text, GUIStyle style) {
			Keep("Button", position, text, null, style);
			if (click.HasValue && position.Contains(click.Value)) {
				click = null;
				return true;
			}
			return false;
		}

		public static bool Button(Rect position, string text) { return Button(position, text, null); }
		public static void Label(Rect position, string text, GUIStyle style) { Keep("Label", position, text, null, style); }
		public static void Label(Rect position, string text) { Label(position, text, null); }
		public static void DrawTexture(Rect position, Texture image) { Keep("DrawTexture", position, null, image, null); }
	}

	public static class GUIUtility {
		/// <summary>Turns what is drawn next by angle degrees about the pivot, in GUI space.</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) {
			Vector3 p = pivotPoint;
			GUI.matrix = Matrix4x4.Translate(p) * Matrix4x4.RotateZ(angle) * Matrix4x4.Translate(-p) * GUI.matrix;
		}
	}
}
