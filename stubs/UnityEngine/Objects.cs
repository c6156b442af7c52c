// Stand-in for the game engine's objects and components, not the engine itself: game objects with
// their components, transforms, behaviours, and the plain-state parts (renderer, audio, animation,
// particles, GUI text and textures, fonts).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		public virtual string name { get => objectName; set => objectName = value; }

		/// <summary>
		/// Only null gives false here; Unity also treats a destroyed object as false and equal to
		/// null, while a destroyed object here stays true.
		/// </summary>
		public static implicit operator bool(Object o) => o != null;

		/// <summary>Clones a prefab, or the object of a component, with its components into the scene.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var clone = new GameObject(source.name + "(Clone)") { layer = source.layer };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			// Components are copied field by field, so references inside them are shared, and
			// child objects are not cloned, unlike Unity, which copies the whole hierarchy.
			foreach (var c in source.components.Skip(1)) // the clone has a Transform of its own
			{
				var copy = c.Clone();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			Engine.Awaken(clone);
			return original is GameObject ? clone : clone.GetComponent(original.GetType());
		}

		/// <summary>Removes a game object at the end of the frame, or once t seconds have passed.</summary>
		public static void Destroy(Object obj, float t = 0)
		{
			var go = obj as GameObject ?? ((Component)obj).gameObject;
			go.destroyAt = Math.Min(go.destroyAt, Time.time + t);
		}
	}

	public class GameObject : Object
	{
		public int layer;
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		internal float destroyAt = float.MaxValue;

		public GameObject(string name) : this(name, true) { }

		GameObject(string name, bool inScene)
		{
			this.name = name;
			AddComponent<Transform>();
			if (inScene) Engine.objects.Add(this);
		}

		/// <summary>An object kept outside the scene, for Instantiate to clone.</summary>
		public static GameObject Prefab(string name) => new GameObject(name, false);

		public Transform transform => (Transform)components[0];

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (!Engine.building && Engine.objects.Contains(this)) Engine.Awaken(this);
			return c;
		}

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		/// <summary>Finds a scene object by name, or by a path of names such as "Parent/Child".</summary>
		public static GameObject Find(string path)
		{
			var names = path.Split('/');
			return Engine.objects.Find(g => Named(g.transform, names, names.Length - 1));
		}

		static bool Named(Transform t, string[] names, int i) =>
			t != null && t.name == names[i] && (i == 0 || Named(t.parent, names, i - 1));

		/// <summary>
		/// A message that no behaviour has is silently dropped here, where Unity by default logs an
		/// error for a missing receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToArray())
				Engine.Send(b, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		internal Component Clone()
		{
			var copy = (Component)MemberwiseClone();
			if (copy is MonoBehaviour b) b.awoken = b.started = false;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public static void print(object message) => Debug.Log(message);
	}

	public enum Space { World, Self }

	/// <summary>Keeps a world position and a rotation, so Rotate, Translate, LookAt, forward and eulerAngles agree.</summary>
	public class Transform : Component
	{
		/// <summary>
		/// A plain world position: moving a parent does not move its children in this stub, unlike
		/// Unity; only localPosition reads the parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;

		public Vector3 localPosition
		{
			get => parent == null ? position : Quaternion.Inverse(parent.rotation) * (position - parent.position);
			set => position = parent == null ? value : parent.position + parent.rotation * value;
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 eulerAngles => rotation.eulerAngles;

		public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);
		public void Rotate(Vector3 eulerAngles, Space relativeTo) =>
			rotation = relativeTo == Space.World ? Quaternion.Euler(eulerAngles) * rotation : rotation * Quaternion.Euler(eulerAngles);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}

	public class AnimationState
	{
		public float speed = 1;
		public float normalizedTime;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing;

		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();
		public void Play(string animation) => playing = animation;
		public void Stop() => playing = null;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class GUITexture : Behaviour { }

	public class Texture : Object { }

	public class Font : Object { }
}
