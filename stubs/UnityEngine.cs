// Stand-in for the Unity engine (not rebuilt): only the members that the scripts call, plus the fields
// through which the host (example/) lays out a scene and hands it the player's input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		/// <summary>
		/// This is only a null check; Unity's check also treats destroyed objects as false.
		/// </summary>
		public static implicit operator bool (Object o) => o != null;
		internal static IEnumerable<T> Active<T> () => GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>();
		public static T FindObjectOfType<T> () where T : Object => Active<T>().FirstOrDefault();
	}

	public class GameObject : Object {
		public static List<GameObject> scene = new List<GameObject>();
		public List<Component> components = new List<Component>();
		public string name;
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		public GameObject (string name) { this.name = name; scene.Add(this); transform = AddComponent<Transform>(); }
		public void SetActive (bool value) { activeSelf = value; }
		public T AddComponent<T> () where T : Component, new() { T c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();
		// その名前のメソッドを全コンポーネントで呼ぶ
		public void SendMessage (string methodName) {
			// A component without the method is skipped silently, unlike Unity, whose SendMessage
			// logs an error by default when no component has a receiver.
			foreach (Component c in components.ToArray())
				c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
		}
	}

	public enum SendMessageOptions { DontRequireReceiver }

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T>();
		public void SendMessage (string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName); }
	}

	public class MonoBehaviour : Component {
		/// <summary>
		/// Runs the whole coroutine at once, inside the call, unlike Unity, which resumes it once
		/// per frame after each yield.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) { while (routine.MoveNext()) {} }
	}

	public class Transform : Component {
		public Vector3 position, localScale = new Vector3(1, 1, 1);
	}

	public record struct Vector2 (float x, float y) {
		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 up => new Vector2(0, 1);
		public static Vector2 operator - (Vector2 v) => new Vector2(-v.x, -v.y);
	}

	public record struct Vector3 (float x, float y, float z) {
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static implicit operator Vector3 (Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2(v.x, v.y);
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float length = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			return length <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / length);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public record struct Touch (TouchPhase phase, Vector2 deltaPosition);

	public static class Input {
		public static bool mouseDown;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static bool GetMouseButtonDown (int button) => button == 0 && mouseDown;
	}

	public static class Screen {
		public static int width = 480, height = 800;
	}

	public class Camera : Component {
		/// <summary>
		/// Gives the first camera on an active object, whatever its tag, unlike Unity, which gives
		/// the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => FindObjectOfType<Camera>();
		// 1ピクセル = 0.01ユニット、画面の中心がカメラの位置
		public Vector3 ScreenToWorldPoint (Vector3 p) => transform.position + (p - new Vector3(Screen.width / 2, Screen.height / 2, 0)) * 0.01f;
	}

	public class Collider2D : Component {
		public Vector2 size = new Vector2(1, 1);
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public static implicit operator bool (RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D {
		public static Collider2D OverlapPoint (Vector2 p) => Object.Active<Collider2D>().FirstOrDefault(c =>
			Math.Abs(p.x - c.transform.position.x) <= c.size.x / 2 && Math.Abs(p.y - c.transform.position.y) <= c.size.y / 2);
		// 始点を含む箱に当たる
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction) => new RaycastHit2D { collider = OverlapPoint(origin) };
	}

	public class Animator : Component {
		Dictionary<string, int> values = new Dictionary<string, int>();
		public void SetInteger (string name, int value) { values[name] = value; }
		public int GetInteger (string name) => values.GetValueOrDefault(name);
	}

	/// <summary>
	/// Starts disabled, unlike Unity, where an added renderer is enabled.
	/// </summary>
	public class SpriteRenderer : Component { public bool enabled; }
	public class GUIText : Component { public string text; }

	public static class Time { public static float deltaTime = 0.02f; }
	public static class Mathf { public static float Floor (float f) => (float)Math.Floor(f); }
	public static class Debug { public static void Log (object message) { Console.WriteLine(message); } }

	public static class Application {
		public static int loadedLevel, levelToLoad = -1;
		public static void LoadLevel (int level) { levelToLoad = level; }
	}

	// この実行の間だけ保存される
	public static class PlayerPrefs {
		static Dictionary<string, string> prefs = new Dictionary<string, string>();
		public static bool HasKey (string key) => prefs.ContainsKey(key);
		public static string GetString (string key) => prefs.GetValueOrDefault(key, "");
		public static void SetString (string key, string value) { prefs[key] = value; }
		public static void DeleteAll () { prefs.Clear(); }
	}

	public class WWWForm {
		internal Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddField (string fieldName, string value) { fields[fieldName] = value; }
	}

	// 要求はその場で送り、答えを待つ
	public class WWW {
		static HttpClient http = new HttpClient();
		public string text, error;
		public WWW (string url, WWWForm form = null) {
			try {
				HttpResponseMessage r = (form == null ? http.GetAsync(url) : http.PostAsync(url, new FormUrlEncodedContent(form.fields))).Result;
				text = r.Content.ReadAsStringAsync().Result;
				if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
			} catch (Exception e) {
				error = e.Message;
			}
		}
	}

	public record struct Color (float r, float g, float b, float a = 1);
	public record struct Rect (float x, float y, float width, float height);
	public class GUIStyleState { public Color textColor; }
	public class GUIStyle { public GUIStyleState normal = new GUIStyleState(); public int fontSize; }

	// 描いたラベルを記録し、入力された文字と押されたボタンを返す
	public static class GUI {
		public static List<(string text, Color color)> drawn = new List<(string, Color)>();
		public static string typed;
		public static bool pressed;
		public static Vector2 scroll;
		public static void Label (Rect position, string text, GUIStyle style) { drawn.Add((text, style.normal.textColor)); }
		public static string TextField (Rect position, string text, int maxLength) => typed == null ? text : typed.Substring(0, Math.Min(maxLength, typed.Length));
		/// <summary>
		/// Every button returns the same flag, whatever its position, unlike Unity, where only the
		/// clicked button returns true.
		/// </summary>
		public static bool Button (Rect position, string text) => pressed;
		public static Rect Window (int id, Rect clientRect, Action<int> func, string title) { func(id); return clientRect; }
		public static Vector2 BeginScrollView (Rect position, Vector2 scrollPosition, Rect viewRect) => scroll = scrollPosition;
		public static void EndScrollView () {}
	}
}
