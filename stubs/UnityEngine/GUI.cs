// Stand-in for the Unity engine (not Unity's code): immediate-mode GUI and the uGUI components.
// Nothing is drawn: texts go to Engine.GuiTexts, and a button is pressed by a mouse press inside it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Groups and scroll views push an offset and a clip rect onto a stack, which turns each later
	/// rect into clipped screen coordinates. Unlike Unity's, EventType here has only Repaint, and
	/// scroll views draw no scrollbars.
	/// </summary>
	public enum EventType { Repaint }
	public class Event
	{
		public EventType type;
		public static Event current { get; internal set; }
	}

	public class GUIStyleState { public Color textColor = Color.black; }
	public class GUIStyle
	{
		public int fontSize;
		public float fixedWidth;
		public GUIStyleState normal = new GUIStyleState();
		public static GUIStyle none { get { return new GUIStyle(); } }
	}
	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle(), button = new GUIStyle(), label = new GUIStyle(), toggle = new GUIStyle();
		public GUIStyle verticalScrollbar = new GUIStyle(), horizontalScrollbar = new GUIStyle();
		public GUIStyle verticalScrollbarThumb = new GUIStyle(), horizontalScrollbarThumb = new GUIStyle();
	}

	public static class GUI
	{
		static GUISkin current = new GUISkin(), builtin = new GUISkin();
		// Each open group or scroll view: the offset of its contents and the visible area, in screen coordinates.
		static Stack<KeyValuePair<Vector2, Rect>> areas = new Stack<KeyValuePair<Vector2, Rect>>();
		/// <summary>Setting null brings back the built-in skin.</summary>
		public static GUISkin skin { get { return current; } set { current = value ?? builtin; } }
		internal static void BeginFrame() { areas.Clear(); current = builtin; }

		static Rect ToScreen(Rect r)
		{
			if (areas.Count == 0) return r;
			Vector2 o = areas.Peek().Key;
			return new Rect(r.x + o.x, r.y + o.y, r.width, r.height);
		}
		static Rect Clip(Rect r)
		{
			if (areas.Count == 0) return r;
			Rect c = areas.Peek().Value;
			float x = Math.Max(r.x, c.x), y = Math.Max(r.y, c.y);
			return new Rect(x, y, Math.Max(0, Math.Min(r.x + r.width, c.x + c.width) - x), Math.Max(0, Math.Min(r.y + r.height, c.y + c.height) - y));
		}
		static void Draw(string text, Rect r) { if (text != null) Engine.GuiTexts.Add(new KeyValuePair<string, Rect>(text, Clip(ToScreen(r)))); }

		public static void Label(Rect position, string text) { Draw(text, position); }
		public static void Box(Rect position, string text) { Draw(text, position); }
		/// <summary>
		/// In this stub this draws and records nothing. Unity draws the texture.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image) { }
		/// <summary>True in the frame of a mouse press inside its visible rect.</summary>
		public static bool Button(Rect position, string text)
		{
			Draw(text, position);
			// This returns true on the frame of the press. Unity's button reports the click when
			// the mouse is released over it.
			if (!Engine.mouseDown) return false;
			Vector2 m = new Vector2(Engine.mouse.x, Screen.height - Engine.mouse.y);
			Rect r = Clip(ToScreen(position));
			return r.width > 0 && r.height > 0 && r.Contains(m);
		}
		public static void BeginGroup(Rect position)
		{
			Rect s = ToScreen(position);
			areas.Push(new KeyValuePair<Vector2, Rect>(new Vector2(s.x, s.y), Clip(s)));
		}
		public static void EndGroup() { if (areas.Count > 0) areas.Pop(); }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			Rect s = ToScreen(position);
			scrollPosition.x = Mathf.Clamp(scrollPosition.x, 0, Math.Max(0, viewRect.width - position.width));
			scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0, Math.Max(0, viewRect.height - position.height));
			areas.Push(new KeyValuePair<Vector2, Rect>(new Vector2(s.x - viewRect.x - scrollPosition.x, s.y - viewRect.y - scrollPosition.y), Clip(s)));
			return scrollPosition;
		}
		public static void EndScrollView() { EndGroup(); }
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour { public string text = ""; public Color color = Color.black; }
	public class Image : MonoBehaviour { public Sprite sprite; public Color color = Color.white; }
	public class Toggle : MonoBehaviour { public bool isOn; }
	public class Slider : MonoBehaviour { public float value; }
	public class InputField : MonoBehaviour { public string text = ""; }

	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}
	/// <summary>The vertices of a UI graphic, as a triangle stream.</summary>
	public class VertexHelper
	{
		List<UIVertex> stream = new List<UIVertex>();
		public VertexHelper(List<UIVertex> vertices) { stream.AddRange(vertices); }
		public void GetUIVertexStream(List<UIVertex> output) { output.Clear(); output.AddRange(stream); }
		public void AddUIVertexTriangleStream(List<UIVertex> verts) { stream.Clear(); stream.AddRange(verts); }
	}
	public abstract class BaseMeshEffect : MonoBehaviour
	{
		public bool IsActive() { return enabled && gameObject.activeInHierarchy; }
		public abstract void ModifyMesh(VertexHelper vh);
	}
}
