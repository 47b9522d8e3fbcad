// Stand-in for the Unity engine (namespace UnityEngine), which these machines lack. It is not Unity:
// it holds only the members that the game's scripts and the host (example/) call, behaving as Unity
// does for them (shared/design.md): objects and components, messages found by name, the frame loop,
// transforms, sprites' bounds, box colliders, the camera, input set by the host, level loading and
// the log. Nothing is drawn and no sound is played; the host prints what the screen would show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { LeftAlt }

	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object compares equal to null and is false, as in Unity.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a ? a : null, b ? b : null); }

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o) { return o is Object other ? this == other : o == null && !this; }

		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// In this stub only a GameObject can be copied and any other Object fails the cast,
			// whereas Unity's Instantiate also accepts a component and copies its object.
			return Engine.Copy((GameObject) original, position, rotation);
		}

		public static void Destroy(Object o)
		{
			// Destroy here takes only GameObjects and a component fails the cast, whereas Unity
			// removes just that component from its object.
			if (o) Engine.doomed.Add((GameObject) o);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public Renderer renderer { get { return gameObject.renderer; } }

		public Collider2D collider2D { get { return gameObject.collider2D; } }

		public AudioSource audio { get { return (AudioSource) GetComponent(typeof(AudioSource)); } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

		internal Component Clone() { return (Component) MemberwiseClone(); }
	}

	/// <summary>
	/// This Behaviour has no enabled flag, unlike Unity's. Scripts and colliders here cannot be
	/// switched off one by one; only the object's active state counts.
	/// </summary>
	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enabledNow;

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Engine.clock + time });
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";

		public int layer;

		public readonly Transform transform;

		internal readonly List<Component> components = new List<Component>();

		public bool activeSelf { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (ReferenceEquals(transform.parent, null) || transform.parent.gameObject.activeInHierarchy); }
		}

		public Renderer renderer { get { return (Renderer) GetComponent(typeof(Renderer)); } }

		public Collider2D collider2D { get { return (Collider2D) GetComponent(typeof(Collider2D)); } }

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		// For the host, building a level; a script added during play wakes at once.
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Engine.Attach(this, c);
			if (c is MonoBehaviour mb && !Engine.loading && activeInHierarchy) Engine.Wake(mb);
			return c;
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (Engine.loading) return;
			if (!was && activeInHierarchy) Engine.Activate(this);
			else if (was && !activeInHierarchy) Engine.Deactivate(this);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.Send(new[] { this }, methodName, value, options);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			Engine.Send(Engine.Subtree(this), methodName, null, options);
		}

		public static GameObject Find(string name)
		{
			// Only an exact name matches in this stub, whereas Unity's Find also takes a hierarchy
			// path such as Parent/Child.
			return Engine.Live().FirstOrDefault(o => o.name == name);
		}

		public static GameObject FindWithTag(string tag)
		{
			// Any tag string is accepted here and an unknown one gives null, unlike Unity, which
			// throws for a tag that is not defined.
			return Engine.Live().FirstOrDefault(o => o.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Live().Where(o => o.tag == tag).ToArray();
		}

		internal void SetActiveQuietly(bool value) { activeSelf = value; }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;

		public Quaternion localRotation = Quaternion.identity;

		public Vector3 localScale = new Vector3(1, 1, 1);

		internal readonly List<Transform> children = new List<Transform>();

		private Transform parentTransform;

		// World = the parent's world position, rotation and scale applied to the local ones.
		public Vector3 position
		{
			get { return parentTransform ? parentTransform.TransformPoint(localPosition) : localPosition; }
			set { localPosition = parentTransform ? parentTransform.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation
		{
			get { return parentTransform ? parentTransform.rotation*localRotation : localRotation; }
			set
			{
				value = value.Normalized();
				localRotation = parentTransform ? Quaternion.Inverse(parentTransform.rotation)*value : value;
			}
		}

		public Vector3 lossyScale
		{
			get { return parentTransform ? Vector3.Scale(parentTransform.lossyScale, localScale) : localScale; }
		}

		// Setting the parent keeps the world position, rotation and scale, as Unity does by default.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				SetParentKeepLocal(value);
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = value ? value.lossyScale : new Vector3(1, 1, 1);
				localScale = Vector3.Divide(worldScale, parentScale, localScale);
			}
		}

		internal void SetParentKeepLocal(Transform value)
		{
			if (parentTransform) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value) value.children.Add(this);
		}

		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = localRotation*Quaternion.AngleAxis(angle, axis);
		}

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = localPosition + localRotation*Vector3.Scale(localScale, p);
			return parentTransform ? parentTransform.TransformPoint(q) : q;
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = parentTransform ? parentTransform.InverseTransformPoint(p) : p;
			return Vector3.Divide(Quaternion.Inverse(localRotation)*(q - localPosition), localScale, new Vector3());
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;

		public int sortingOrder;

		public string sortingLayerName = "Default";

		public virtual Bounds bounds { get { return new Bounds(); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				// These bounds carry only a size, with no world centre as in Unity. They also
				// ignore rotation, whereas Unity's bounds grow to enclose a rotated sprite.
				return sprite == null ? new Bounds() : new Bounds { size = new Vector3(sprite.size.x*Math.Abs(s.x), sprite.size.y*Math.Abs(s.y), 0) };
			}
		}
	}

	// A blank placeholder for a sprite's art: only its size in world units.
	public class Sprite : Object
	{
		public Vector2 size;

		public Sprite(string name, float width, float height)
		{
			this.name = name;
			size = new Vector2(width, height);
		}
	}

	/// <summary>
	/// Unity's Bounds also has center, extents, min and max; this one holds only a size.
	/// </summary>
	public struct Bounds
	{
		public Vector3 size;
	}

	public class Collider2D : Behaviour
	{
		public virtual bool OverlapPoint(Vector2 point) { return false; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		public override bool OverlapPoint(Vector2 point)
		{
			Vector3 c = transform.position;
			Vector3 s = transform.lossyScale;
			// The box ignores rotation and has no offset, unlike Unity's BoxCollider2D, which
			// tests the point against the rotated, offset box.
			return Math.Abs(point.x - c.x) <= size.x*Math.Abs(s.x)/2 && Math.Abs(point.y - c.y) <= size.y*Math.Abs(s.y)/2;
		}
	}

	public static class Physics2D
	{
		// Among the active colliders on a layer in the mask that hold the point, the one with the lowest z.
		public static Collider2D OverlapPoint(Vector2 point, int layerMask)
		{
			return Engine.Live().SelectMany(o => o.components.OfType<Collider2D>())
				.Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.OverlapPoint(point))
				.OrderBy(c => c.transform.position.z).FirstOrDefault();
		}
	}

	public static class LayerMask
	{
		// Unity's own layers; the host names the game's layers (project settings).
		public static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
			null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null };

		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public float aspect { get { return (float) Screen.width/Screen.height; } }

		public static Camera main
		{
			get { return Engine.Live().Where(o => o.tag == "MainCamera").Select(o => (Camera) o.GetComponent(typeof(Camera))).FirstOrDefault(c => c); }
		}

		// Pixel (0, 0) is the bottom left; z is the distance from the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			// The camera's rotation is ignored here, unlike in Unity, which maps the point through
			// the camera's full transform.
			return new Vector3(c.x + (p.x/Screen.width - 0.5f)*2*orthographicSize*aspect, c.y + (p.y/Screen.height - 0.5f)*2*orthographicSize, c.z + p.z);
		}
	}

	public static class Screen
	{
		public static int width = 1024;

		public static int height = 768;
	}

	public struct Touch
	{
		public int fingerId;

		public Vector2 position;

		public TouchPhase phase;

		public int tapCount;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];

		public static Vector3 mousePosition;

		private static bool held, wasHeld, leftAlt;

		public static int touchCount { get { return touches.Length; } }

		/// <summary>
		/// Only LeftAlt is known to this stub and every other key reads false, whereas Unity reads
		/// every key.
		/// </summary>
		public static bool GetKey(KeyCode key) { return key == KeyCode.LeftAlt && leftAlt; }

		/// <summary>
		/// Only button 0 exists here; buttons 1 and 2, which Unity reports, always give false.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }

		// For the host, once a frame. Finger 0 also counts as mouse button 0 (Unity's simulateMouseWithTouches).
		public static void SetFrame(Touch[] fingers, bool mouseHeld, Vector3 mouse, bool altHeld)
		{
			touches = fingers;
			wasHeld = held;
			held = mouseHeld;
			mousePosition = mouse;
			leftAlt = altHeld;
			foreach (Touch t in fingers.Where(t => t.fingerId == 0))
			{
				mousePosition = t.position;
				held = t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled;
			}
		}
	}

	public static class Application
	{
		private static string dataPath;

		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		// A setting: the host sets it, else the current directory; made when missing.
		public static string persistentDataPath
		{
			get
			{
				string path = dataPath ?? Directory.GetCurrentDirectory();
				Directory.CreateDirectory(path);
				return path;
			}
			set { dataPath = value; }
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// This is always false here because nothing plays, while in Unity it is true as long as a
		/// clip is playing.
		/// </summary>
		public bool isPlaying { get { return false; } }

		public void Play() { Console.WriteLine("(sound of " + name + ": no sound device here)"); }
	}

	public static class Mathf
	{
		public static float Max(float a, float b) { return Math.Max(a, b); }

		public static float Min(float a, float b) { return Math.Min(a, b); }

		public static float Sqrt(float f) { return (float) Math.Sqrt(f); }

		public static float DeltaAngle(float current, float target)
		{
			float d = (target - current)%360;
			if (d < 0) d += 360;
			return d > 180 ? d - 360 : d;
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

		public static float Distance(Vector2 a, Vector2 b) { return (float) Math.Sqrt((a.x - b.x)*(a.x - b.x) + (a.y - b.y)*(a.y - b.y)); }

		public static float Angle(Vector2 from, Vector2 to)
		{
			double d = Math.Sqrt((from.x*from.x + from.y*from.y)*(to.x*to.x + to.y*to.y));
			if (d < 1e-15) return 0;
			return (float) (Math.Acos(Math.Clamp((from.x*to.x + from.y*to.y)/d, -1, 1))*180/Math.PI);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 back { get { return new Vector3(0, 0, -1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x*f, a.y*f, a.z*f); }

		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y*b.z - a.z*b.y, a.z*b.x - a.x*b.z, a.x*b.y - a.y*b.x);
		}

		internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x*b.x, a.y*b.y, a.z*b.z); }

		// a / b by component; where b is 0, the component of fallback.
		internal static Vector3 Divide(Vector3 a, Vector3 b, Vector3 fallback)
		{
			return new Vector3(b.x == 0 ? fallback.x : a.x/b.x, b.y == 0 ? fallback.y : a.y/b.y, b.z == 0 ? fallback.z : a.z/b.z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w*b.x + a.x*b.w + a.y*b.z - a.z*b.y, a.w*b.y + a.y*b.w + a.z*b.x - a.x*b.z,
				a.w*b.z + a.z*b.w + a.x*b.y - a.y*b.x, a.w*b.w - a.x*b.x - a.y*b.y - a.z*b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q*new Quaternion(v.x, v.y, v.z, 0)*Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}

		internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		internal static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			double half = angle*Math.PI/360, len = Math.Sqrt(axis.x*axis.x + axis.y*axis.y + axis.z*axis.z);
			float s = (float) (Math.Sin(half)/len);
			return new Quaternion(axis.x*s, axis.y*s, axis.z*s, (float) Math.Cos(half));
		}

		internal Quaternion Normalized()
		{
			float len = (float) Math.Sqrt(x*x + y*y + z*z + w*w);
			return len < 1e-9f ? identity : new Quaternion(x/len, y/len, z/len, w/len);
		}
	}

	// The engine's loop and bookkeeping, and what the host calls: Load, Frame, SendToAll.
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double due;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();

		internal static readonly List<Component> components = new List<Component>();

		internal static readonly List<Invocation> invokes = new List<Invocation>();

		internal static readonly List<GameObject> doomed = new List<GameObject>();

		internal static double clock;

		internal static bool loading;

		internal static string pendingLevel;

		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// The host's level loader: builds the named level's objects and sets their fields.
		public static Action<string> levelLoader;

		public static IEnumerable<GameObject> Roots()
		{
			return objects.Where(o => ReferenceEquals(o.transform.parent, null)).ToList();
		}

		public static IEnumerable<Transform> Children(Transform t) { return t.children; }

		internal static IEnumerable<GameObject> Live() { return objects.Where(o => o.activeInHierarchy).ToList(); }

		internal static List<GameObject> Subtree(GameObject root)
		{
			List<GameObject> list = new List<GameObject> { root };
			foreach (Transform child in root.transform.children.ToList()) list.AddRange(Subtree(child.gameObject));
			return list;
		}

		internal static void Attach(GameObject go, Component c)
		{
			c.gameObject = go;
			go.components.Add(c);
			components.Add(c);
		}

		// Every object destroyed, the named level built, then Awake and OnEnable in the order made.
		public static void Load(string level)
		{
			pendingLevel = null;
			doomed.AddRange(Roots());
			DestroyDoomed();
			invokes.Clear();
			Application.loadedLevelName = level;
			loading = true;
			try { levelLoader(level); }
			finally { loading = false; }
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
			{
				if (!mb.destroyed && mb.gameObject.activeInHierarchy) Wake(mb);
			}
		}

		// One frame: Start where due, Update, due Invokes, LateUpdate, destroys, then a pending LoadLevel.
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			clock += deltaTime;
			foreach (MonoBehaviour mb in Running(false))
			{
				mb.started = true;
				Run(mb, "Start", null);
			}

			foreach (MonoBehaviour mb in Running(true)) Run(mb, "Update", null);
			Invocation next;
			while ((next = invokes.Where(i => i.due <= clock + 1e-6).OrderBy(i => i.due).FirstOrDefault()) != null)
			{
				invokes.Remove(next);
				if (!next.target.destroyed) Run(next.target, next.method, null);
			}

			foreach (MonoBehaviour mb in Running(true)) Run(mb, "LateUpdate", null);
			DestroyDoomed();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		// OnApplicationPause, OnApplicationQuit and the like, to every running script.
		public static void SendToAll(string methodName, object value)
		{
			foreach (MonoBehaviour mb in Running(true)) Run(mb, methodName, value);
		}

		private static List<MonoBehaviour> Running(bool started)
		{
			return components.OfType<MonoBehaviour>().Where(mb => !mb.destroyed && mb.awoken && mb.started == started && mb.gameObject.activeInHierarchy).ToList();
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Run(mb, "Awake", null);
			}

			if (!mb.enabledNow && !mb.destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.enabledNow = true;
				Run(mb, "OnEnable", null);
			}
		}

		internal static void Activate(GameObject root)
		{
			foreach (GameObject go in Subtree(root))
			{
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				{
					if (go.activeInHierarchy) Wake(mb);
				}
			}
		}

		internal static void Deactivate(GameObject root)
		{
			foreach (MonoBehaviour mb in Subtree(root).SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(mb => mb.enabledNow).ToList())
			{
				mb.enabledNow = false;
				Run(mb, "OnDisable", null);
			}
		}

		private static void DestroyDoomed()
		{
			foreach (GameObject root in doomed.ToList())
			{
				if (root.destroyed) continue;
				Deactivate(root);
				foreach (GameObject go in Subtree(root))
				{
					go.destroyed = true;
					objects.Remove(go);
					foreach (Component c in go.components)
					{
						c.destroyed = true;
						components.Remove(c);
					}
				}

				root.transform.SetParentKeepLocal(null);
			}

			doomed.Clear();
		}

		// Sends to each script on the objects that are active; logs an error when none has the method,
		// unless the options say otherwise.
		internal static void Send(IEnumerable<GameObject> targets, string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in targets.Where(o => o.activeInHierarchy).ToList())
			{
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				{
					received |= Call(mb, methodName, value);
				}
			}

			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Finds the method by name, public or not, the most derived first; one parameter gets the value.
		private static bool Call(MonoBehaviour mb, string methodName, object value)
		{
			(Type, string) key = (mb.GetType(), methodName);
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type t = mb.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					method = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
						.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
				}

				methods[key] = method;
			}

			if (method == null) return false;
			try { method.Invoke(mb, method.GetParameters().Length == 1 ? new[] { value } : null); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			return true;
		}

		// As Unity does, an exception in a script's message is logged and the frame goes on.
		private static void Run(MonoBehaviour mb, string methodName, object value)
		{
			try { Call(mb, methodName, value); }
			catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + " (" + mb.GetType().Name + "." + methodName + ")"); }
		}

		// Instantiate: the object with its children and components. The stand-in's components copy all
		// their state; a script copies its public fields (the others keep what its constructor gives),
		// and references into the copied hierarchy point at the copies.
		internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is MonoBehaviour))
			{
				foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => !f.IsNotSerialized))
				{
					object value = f.GetValue(pair.Key);
					if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
					f.SetValue(pair.Value, value);
				}
			}

			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (!loading && copy.activeInHierarchy) Activate(copy);
			return copy;
		}

		private static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(original.name) { tag = original.tag, layer = original.layer };
			go.SetActiveQuietly(original.activeSelf);
			map[original] = go;
			map[original.transform] = go.transform;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localRotation = original.transform.localRotation;
			go.transform.localScale = original.transform.localScale;
			go.transform.SetParentKeepLocal(parent);
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				Component n = c is MonoBehaviour ? (Component) Activator.CreateInstance(c.GetType()) : c.Clone();
				Attach(go, n);
				map[c] = n;
			}

			foreach (Transform child in original.transform.children.ToList()) CopyTree(child.gameObject, go.transform, map);
			return go;
		}
	}
}
