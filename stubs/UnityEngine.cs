// A stand-in for the Unity engine, which can't be had here: only the types and members that
// src/game.cs calls, plus the few that example/ and the tests use to feed input and read results.
using System.Collections.Generic;

namespace UnityEngine {
	public class HideInInspector : System.Attribute {
	}
	
	public class MonoBehaviour {
	}
	
	public class GameObject {
		public bool activeSelf = true;
		
		public void SetActive(bool value) {
			activeSelf = value;
		}
	}
	
	public class AudioSource {
	}
	
	public class Texture2D {
	}
	
	public class GUIStyle {
		public string name;
	}
	
	public struct Vector3 {
		public float x, y, z;
		public static Vector3 zero;
		
		public Vector3(float x, float y, float z) {
			this.x = x; this.y = y; this.z = z;
		}
	}
	
	public struct Quaternion {
		public static Quaternion identity;
	}
	
	// Keeps only the move and the scale: game.cs turns nothing.
	public struct Matrix4x4 {
		Vector3 move, size;
		
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) {
			return new Matrix4x4 { move = pos, size = s };
		}
		
		public Rect Map(Rect r) {
			return new Rect(move.x + r.x * size.x, move.y + r.y * size.y, r.width * size.x, r.height * size.y);
		}
	}
	
	public struct Rect {
		public float x, y, width, height;
		
		public Rect(float x, float y, float width, float height) {
			this.x = x; this.y = y; this.width = width; this.height = height;
		}
		
		public override string ToString() {
			return "(" + x + ", " + y + ", " + width + ", " + height + ")";
		}
	}
	
	// One thing that OnGUI drew: its kind, its rect on the screen, its text and its style's name.
	public record Drawn(string kind, Rect rect, string text, string style) {
		public override string ToString() {
			return kind + " " + rect + " \"" + text + "\" " + style;
		}
	}
	
	public static class GUI {
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
		public static int depth;
		public static List<Drawn> drawn = new List<Drawn>();
		// A pending mouse click in screen pixels; the button it falls in uses it up.
		public static (float x, float y)? click;
		
		static Rect Draw(string kind, Rect r, string text, GUIStyle style) {
			r = matrix.Map(r);
			drawn.Add(new Drawn(kind, r, text, style?.name));
			return r;
		}
		
		public static void Label(Rect r, string text, GUIStyle style) {
			Draw("label", r, text, style);
		}
		
		public static void DrawTexture(Rect r, Texture2D image) {
			Draw("texture", r, "", null);
		}
		
		public static bool Button(Rect r, string text, GUIStyle style) {
			r = Draw("button", r, text, style);
			if (click is not var (x, y) || x < r.x || y < r.y || x >= r.x + r.width || y >= r.y + r.height) return false;
			click = null;
			return true;
		}
	}
	
	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1f;
	}
	
	public static class Screen {
		public static int width = 2048;
		public static int height = 1536;
	}
	
	// Keeps the ints in memory; a key never set gives 0.
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		
		public static int GetInt(string key) {
			return ints.GetValueOrDefault(key);
		}
		
		public static void SetInt(string key, int value) {
			ints[key] = value;
		}
	}
	
	// Records the level asked for and the address to open; it loads and opens nothing.
	public static class Application {
		public static int? levelLoaded;
		public static string urlOpened;
		
		public static void LoadLevel(int index) {
			levelLoaded = index;
		}
		
		public static void OpenURL(string url) {
			urlOpened = url;
		}
	}
}
