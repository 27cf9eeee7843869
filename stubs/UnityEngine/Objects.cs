// A stand-in for the Unity engine: its objects, components and assets, doing plain work, with
// sound and particles written as lines to standard output.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object o) { Engine.destroyQueue.Add(o); }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		private bool activeSelf = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) { activeSelf = value; }

		/// <summary>Turns a behaviour's null public List fields into empty lists, as the engine's serializer does.</summary>
		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			foreach (var field in typeof(T).GetFields()) {
				if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>) && field.GetValue(component) == null) {
					field.SetValue(component, Activator.CreateInstance(field.FieldType));
				}
			}
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() where T : Component {
			if (!activeInHierarchy) {
				return new T[0];
			}
			return components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		/// <summary>Like the engine's, these see only the active objects of the loaded scene.</summary>
		public static GameObject Find(string name) { return Engine.Active().FirstOrDefault(o => o.name == name); }

		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Active().Where(o => o.tag == tag).ToArray(); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		/// <summary>
		/// The name is read-only on a component here, while in Unity setting a component's name
		/// renames its object.
		/// </summary>
		public override string name { get { return gameObject.name; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }

		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class MonoBehaviour : Component {
		internal bool started;

		/// <summary>Calls the method once that much game time has passed, unless the object is destroyed by then.</summary>
		public void Invoke(string methodName, float time) { Engine.invokes.Add(Tuple.Create(this, methodName, Time.time + time)); }

		public bool IsInvoking(string methodName) { return Engine.invokes.Any(call => call.Item1 == this && call.Item2 == methodName); }
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;
		private Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>A child keeps its place in the world when it is given a parent, and then moves with it.</summary>
		public Transform parent {
			get { return parentTransform; }
			// A null value throws here, unlike Unity, where a null parent detaches the object.
			set {
				var world = position;
				parentTransform = value;
				value.children.Add(this);
				position = world;
			}
		}

		public Vector3 position {
			// The world position adds only the parent's position, unlike Unity, where the parent's
			// rotation and scale count too.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public void Translate(Vector3 translation) { position = position + translation; }
	}

	public class Font : Object {
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class Sprite : Object {
		public Texture2D texture;
	}

	public class AudioClip : Object {
	}

	public class Material : Object {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class Animator : Component {
		internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		/// <summary>
		/// The values are only stored, and no animation state changes as it would in Unity.
		/// </summary>
		public void SetBool(string name, bool value) { parameters[name] = value; }

		public void SetInteger(string name, int value) { parameters[name] = value; }
	}

	public class AudioSource : Component {
		/// <summary>
		/// Only prints a line and ignores the volume, unlike Unity, which plays the clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { Console.WriteLine(name + ": sound " + (clip ? clip.name : "none") + " plays once"); }

		public void Play() { Console.WriteLine(name + ": sound plays"); }

		public void Stop() { Console.WriteLine(name + ": sound stops"); }
	}

	public class ParticleSystem : Component {
		/// <summary>
		/// Both methods only print a line and ignore withChildren, while Unity's start and stop the
		/// emission.
		/// </summary>
		public void Play(bool withChildren) { Console.WriteLine(name + ": particles play"); }

		public void Stop(bool withChildren) { Console.WriteLine(name + ": particles stop"); }
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float drag;
		internal Vector2 force;

		public void AddForce(Vector2 added) { force = force + added; }
	}

	/// <summary>A box of the given size round its object's position.</summary>
	public class Collider2D : Component {
		public Vector2 size = new Vector2(1, 1);
		public bool isTrigger;

		internal bool Holds(Vector3 point) {
			var centre = transform.position;
			return Math.Abs(point.x - centre.x) <= size.x / 2 && Math.Abs(point.y - centre.y) <= size.y / 2;
		}
	}

	public class Collision2D {
		public GameObject gameObject { get; internal set; }
	}

	/// <summary>An orthographic camera over the whole screen.</summary>
	public class Camera : Component {
		public float orthographicSize = 5;

		public static Camera main {
			get {
				var found = GameObject.FindGameObjectWithTag("MainCamera");
				return found ? found.GetComponent<Camera>() : null;
			}
		}

		private float PixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }

		public Vector3 WorldToScreenPoint(Vector3 point) {
			var offset = point - transform.position;
			return new Vector3(offset.x * PixelsPerUnit + Screen.width / 2f, offset.y * PixelsPerUnit + Screen.height / 2f, offset.z);
		}

		/// <summary>The z of the screen point is the distance from the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 point) {
			return transform.position + new Vector3((point.x - Screen.width / 2f) / PixelsPerUnit, (point.y - Screen.height / 2f) / PixelsPerUnit, point.z);
		}
	}
}
