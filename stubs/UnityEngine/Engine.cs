// A stand-in for the Unity engine: the engine's own loop, which the host runs a frame at a time,
// and its static services. Rendering is text: the GUI calls of the last frame are kept as a list.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<GuiCall> gui = new List<GuiCall>();
		public static Action<string> sceneLoader;
		public static bool quit;
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
		internal static string levelToLoad;
		private static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();
		private static Collider2D hovered, pressed;

		internal static IEnumerable<GameObject> Active() { return objects.Where(o => o.activeInHierarchy).ToList(); }

		private static List<T> ActiveComponents<T>() where T : Component { return Active().SelectMany(o => o.components.OfType<T>()).ToList(); }

		/// <summary>Replaces the whole scene with the one that the registered loader builds.</summary>
		public static void Load(string level) {
			foreach (var o in objects) {
				o.destroyed = true;
			}
			objects.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			touching.Clear();
			hovered = pressed = null;
			levelToLoad = null;
			sceneLoader(level);
		}

		public static void Frame() {
			Time.time += Time.deltaTime;
			foreach (var behaviour in ActiveComponents<MonoBehaviour>().Where(b => !b.started)) {
				behaviour.started = true;
				Call(behaviour, "Start", null);
			}
			Mouse();
			SendAll("Update");
			foreach (var due in invokes.Where(call => call.Item3 <= Time.time).ToList()) {
				invokes.Remove(due);
				if (due.Item1.gameObject) {
					Call(due.Item1, due.Item2, null);
				}
			}
			SendAll("LateUpdate");
			Physics();
			gui.Clear();
			SendAll("OnGUI");
			Input.EndFrame();
			foreach (var gameObject in destroyQueue.OfType<GameObject>()) {
				gameObject.destroyed = true;
				objects.Remove(gameObject);
			}
			destroyQueue.Clear();
			if (levelToLoad != null) {
				Load(levelToLoad);
			}
		}

		/// <summary>The pointer hits the nearest active collider in front of the camera whose box holds its world point.</summary>
		private static void Mouse() {
			Collider2D hit = null;
			var camera = Camera.main;
			if (camera) {
				var point = camera.ScreenToWorldPoint(Input.mousePosition);
				hit = ActiveComponents<Collider2D>().Where(c => c.transform.position.z > camera.transform.position.z && c.Holds(point))
					.OrderBy(c => c.transform.position.z).FirstOrDefault();
			}
			if (hit != hovered) {
				Send(hovered, "OnMouseExit", null);
				Send(hit, "OnMouseEnter", null);
				hovered = hit;
			}
			Send(hit, "OnMouseOver", null);
			if (Input.GetMouseButtonDown(0) && hit) {
				pressed = hit;
				Send(hit, "OnMouseDown", null);
			}
			if (Input.mouseHeld) {
				Send(pressed, "OnMouseDrag", null);
			} else if (Input.GetMouseButtonUp(0)) {
				Send(pressed, "OnMouseUp", null);
				pressed = null;
			}
		}

		/// <summary>
		/// Forces and a linear drag move each body. Overlapping colliders, either one a trigger, get the
		/// trigger messages; two solid ones with a body on one side get OnCollisionEnter2D, and the
		/// body is pushed back out.
		/// </summary>
		private static void Physics() {
			foreach (var body in ActiveComponents<Rigidbody2D>()) {
				body.velocity = (body.velocity + body.force * Time.deltaTime) * Math.Max(0, 1 - body.drag * Time.deltaTime);
				body.force = new Vector2(0, 0);
				body.transform.Translate(body.velocity * Time.deltaTime);
			}
			var colliders = ActiveComponents<Collider2D>();
			var now = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					var body = a.rigidbody2D ?? b.rigidbody2D;
					var gap = b.transform.position - a.transform.position;
					float overlapX = (a.size.x + b.size.x) / 2 - Math.Abs(gap.x), overlapY = (a.size.y + b.size.y) / 2 - Math.Abs(gap.y);
					if (overlapX <= 0 || overlapY <= 0) {
						continue;
					}
					var pair = Tuple.Create(a, b);
					now.Add(pair);
					if (a.isTrigger || b.isTrigger) {
						var message = touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
						Send(a, message, b);
						Send(b, message, a);
					} else if (body != null) {
						if (!touching.Contains(pair)) {
							Send(a, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
							Send(b, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
						}
						float away = body == a.rigidbody2D ? -1 : 1;
						if (overlapX < overlapY) {
							body.transform.Translate(new Vector3(away * Math.Sign(gap.x) * overlapX, 0, 0));
							body.velocity.x = 0;
						} else {
							body.transform.Translate(new Vector3(0, away * Math.Sign(gap.y) * overlapY, 0));
							body.velocity.y = 0;
						}
					}
				}
			}
			foreach (var parted in touching.Where(pair => !now.Contains(pair) && (pair.Item1.isTrigger || pair.Item2.isTrigger))) {
				Send(parted.Item1, "OnTriggerExit2D", parted.Item2);
				Send(parted.Item2, "OnTriggerExit2D", parted.Item1);
			}
			touching = now;
		}

		private static void SendAll(string message) {
			foreach (var behaviour in ActiveComponents<MonoBehaviour>().Where(b => b.started)) {
				if (behaviour.gameObject.activeInHierarchy) {
					Call(behaviour, message, null);
				}
			}
		}

		/// <summary>Sends a message to the behaviours of an active component's object.</summary>
		private static void Send(Component target, string message, object argument) {
			if (target && target.gameObject.activeInHierarchy) {
				foreach (var behaviour in target.gameObject.components.OfType<MonoBehaviour>().ToList()) {
					Call(behaviour, message, argument);
				}
			}
		}

		/// <summary>Calls a method by name, private ones too, where the behaviour has it; an error is logged, as the engine does.</summary>
		private static void Call(MonoBehaviour behaviour, string method, object argument) {
			var found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				if (found != null) {
					found.Invoke(behaviour, found.GetParameters().Length == 0 ? null : new[] { argument });
				}
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			}
		}
	}

	public class GuiCall {
		public string kind, text;
		public Rect rect;
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static string keyDown;
		private static bool wasHeld;

		/// <summary>
		/// Only one key per frame: the host sets keyDown and EndFrame clears it, unlike Unity,
		/// which tracks every key.
		/// </summary>
		public static bool GetKeyDown(string name) { return name == keyDown; }

		/// <summary>
		/// Only button 0 ever goes down or up here, while Unity tracks the other mouse buttons too.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !wasHeld; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseHeld && wasHeld; }

		internal static void EndFrame() {
			wasHeld = mouseHeld;
			keyDown = null;
		}
	}

	public static class Screen {
		/// <summary>
		/// A fixed 1200 by 600 screen, unlike Unity, which reports the real window size.
		/// </summary>
		public static int width { get { return 1200; } }
		public static int height { get { return 600; } }
	}

	public static class Time {
		public static float time { get; internal set; }
		/// <summary>
		/// Fixed at 0.02 s per frame, unlike Unity, where deltaTime is the measured length of the
		/// last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Random {
		private static readonly System.Random generator = new System.Random();

		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	public static class Debug {
		/// <summary>
		/// Writes to standard error, unlike Unity, which writes to its own log.
		/// </summary>
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public static class Application {
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }

		public static void Quit() { Engine.quit = true; }
	}

	public static class Resources {
		/// <summary>A Sprite per image file in Resources/path beside the program, its texture named by the folder.</summary>
		public static T[] LoadAll<T>(string path) where T : Object {
			var folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			// Only Sprite requests return anything here, while Unity loads any asset type from its
			// Resources folders.
			if (typeof(T) != typeof(Sprite) || !Directory.Exists(folder)) {
				return new T[0];
			}
			var sheet = new Texture2D { name = Path.GetFileName(folder) };
			return Directory.GetFiles(folder).OrderBy(file => file).Select(file => (T)(Object)new Sprite { name = Path.GetFileNameWithoutExtension(file), texture = sheet }).ToArray();
		}
	}

	public class GUIStyleState {
		public Color textColor;
		public Texture2D background;
	}

	public class GUIStyle {
		public Font font;
		public int fontSize;
		public bool wordWrap;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState(), hover = new GUIStyleState();
		public GUIStyleState onHover = new GUIStyleState(), focused = new GUIStyleState(), onFocused = new GUIStyleState();
	}

	public class GUISkin {
		public GUIStyle textArea = new GUIStyle();
	}

	public static class GUI {
		public static GUISkin skin = new GUISkin();

		private static void Draw(string kind, Rect rect, string text) { Engine.gui.Add(new GuiCall { kind = kind, rect = rect, text = text }); }

		/// <summary>
		/// The style is ignored here, while Unity draws the label with it.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Draw("label", position, text); }

		public static void Label(Rect position, string text) { Draw("label", position, text); }

		/// <summary>
		/// Returns the text unchanged, so typing never edits it, unlike Unity, whose text area
		/// returns the edited text.
		/// </summary>
		public static string TextArea(Rect position, string text, GUIStyle style) {
			Draw("textarea", position, text);
			return text;
		}

		public static void DrawTexture(Rect position, Texture image) { Draw("texture", position, image ? image.name : "none"); }

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }

		/// <summary>True on the frame that the mouse button goes up inside the button.</summary>
		public static bool Button(Rect position, string text) {
			Draw("button", position, text);
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			return Input.GetMouseButtonUp(0) && x >= position.x && x <= position.x + position.width && y >= position.y && y <= position.y + position.height;
		}
	}
}
