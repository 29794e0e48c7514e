// Stand-in for the Unity engine's objects and components: not Unity. Game objects with a
// transform hierarchy and components, Instantiate and Destroy with Unity's null semantics,
// placeholder renderers and rigidbodies (no rendering, no physics), animators, audio.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) => o is Object other ? this == other : IsNull(this) && o == null;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		/// <summary>Copies the object, its children and components; the copy is named NAME(Clone) and woken at once.</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			GameObject copy = source.Copy(null);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localEulerAngles = rotation.eulerAngles;
			Engine.WakeTree(copy);
			// With two components of the original's type on the copy, this gives the first one,
			// not the counterpart of the component passed in as Unity does.
			return copy as T ?? copy.GetComponent(original.GetType()) as T;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object o)
		{
			if (!ReferenceEquals(o, null)) Engine.destroyQueue.Add(o);
		}

		public static T FindObjectOfType<T>() where T : Component =>
			Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;

		/// <summary>A new object belongs to the scene.</summary>
		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if (inScene) Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>
		/// A component given to Destroy is only marked destroyed and stays in the list, so this can
		/// return it and it then equals null; Unity removes it and returns the next match.
		/// </summary>
		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) Engine.ActiveChanged(this, activeInHierarchy);
		}

		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();
		public Camera camera => GetComponent<Camera>();

		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(name, true) { tag = tag, layer = layer, activeSelf = activeSelf };
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			if (parent != null) copy.transform.SetParentLocal(parent);
			foreach (Component c in components)
				if (!(c is Transform)) copy.components.Add(c.CopyFor(copy));
			foreach (Transform child in transform.children.ToList()) child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public AudioSource audio => gameObject.audio;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Renderer renderer => gameObject.renderer;
		public Camera camera => gameObject.camera;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

		internal virtual Component CopyFor(GameObject owner)
		{
			// MemberwiseClone is shallow: fields that point at the original's children, components
			// or lists still point at them in the copy, whereas Unity's Instantiate points
			// references inside the copied hierarchy at the copy.
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public static void print(object message) => Debug.Log(message);
		internal override Component CopyFor(GameObject owner)
		{
			MonoBehaviour c = (MonoBehaviour)base.CopyFor(owner);
			c.awoken = c.started = false;
			return c;
		}
	}

	/// <summary>Position and Euler angles only; a child's world position is its parent's plus its own.</summary>
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 angles;
		public Vector3 localPosition;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				SetParentLocal(value);
				position = world;
			}
		}

		internal void SetParentLocal(Transform value)
		{
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public Vector3 localEulerAngles
		{
			get => angles;
			set => angles = new Vector3(Mathf.Repeat(value.x, 360f), Mathf.Repeat(value.y, 360f), Mathf.Repeat(value.z, 360f));
		}

		/// <summary>
		/// Unity's eulerAngles are world angles; here they are the local ones, and the parent's
		/// rotation is ignored.
		/// </summary>
		public Vector3 eulerAngles { get => localEulerAngles; set => localEulerAngles = value; }

		/// <summary>
		/// Only a direct child's exact name matches, whereas Unity's Find also follows paths such
		/// as a/b.
		/// </summary>
		public Transform Find(string childName) => children.FirstOrDefault(c => c.gameObject.name == childName);

		public void LookAt(Vector3 target)
		{
			Vector3 d = target - position;
			float flat = (float)Math.Sqrt(d.x * d.x + d.z * d.z);
			eulerAngles = new Vector3((float)(-Math.Atan2(d.y, flat) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0f);
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	/// <summary>No drawing: the bounds are the object's world position with the placeholder's size.</summary>
	public class Renderer : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public Bounds bounds => new Bounds(transform.position, size);
	}

	public enum RigidbodyConstraints { None = 0, FreezePositionY = 4 }

	/// <summary>No physics: forces move nothing.</summary>
	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
		public RigidbodyConstraints constraints;
		public void MovePosition(Vector3 p) => transform.position = p;
		public void MoveRotation(Quaternion q) => transform.eulerAngles = q.eulerAngles;
		public void AddRelativeForce(Vector3 force) { }
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier) { }
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
		/// <summary>
		/// Unlike Unity, a disabled camera is not skipped.
		/// </summary>
		public static Camera main => Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.camera).FirstOrDefault(c => c != null);
		/// <summary>No projection: the point is taken relative to the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + p;
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public bool GetBool(string key) => bools.TryGetValue(key, out bool v) && v;
		public void SetBool(string key, bool value) => bools[key] = value;
		internal override Component CopyFor(GameObject owner)
		{
			Animator a = (Animator)base.CopyFor(owner);
			a.bools = new Dictionary<string, bool>(bools);
			return a;
		}
	}

	public class ParticleEmitter : Component
	{
		public Vector3 worldVelocity;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; name = "Texture2D"; }
		/// <summary>No pixels: the picture keeps only its name and size.</summary>
		public void ReadPixels(Rect source, int destX, int destY) => name = "screen";
		public void Apply() { }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>Reads Resources/NAME.txt beside the program.</summary>
	public static class Resources
	{
		public static T Load<T>(string path) where T : TextAsset, new()
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new T { name = path, text = File.ReadAllText(file) } : null;
		}
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	/// <summary>Prints "[audio] CLIP" when a clip starts and the source is not muted.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		public bool mute, playOnAwake, loop;
		float endTime = -1f;

		public bool isPlaying => endTime >= 0f && (loop || Time.time < endTime);

		public void Play()
		{
			endTime = clip == null ? -1f : Time.time + clip.length;
			Announce(clip);
		}

		public void PlayDelayed(float delay)
		{
			endTime = Time.time + delay + (clip == null ? 0f : clip.length);
			// Stop does not cancel this timer, so the clip is still announced; Unity's Stop also
			// cancels a delayed start.
			Engine.Later(delay, () => { if (gameObject.activeInHierarchy) Announce(clip); });
		}

		public void PlayOneShot(AudioClip oneShot) => Announce(oneShot);
		public void Stop() => endTime = -1f;

		void Announce(AudioClip c)
		{
			if (c != null && !mute && enabled) Engine.Print("[audio] " + c.name);
		}
	}
}
