// Stand-in for the Unity engine: objects, game objects, components, behaviours and transforms.
// The scene lives in Host; messages (Awake, Start, ...) are sent by name, private ones too.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>A destroyed object counts as null, as in the engine.</summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			bool aliveA = a, aliveB = b;
			return !aliveA || !aliveB ? aliveA == aliveB : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && !this; }
		public override int GetHashCode() { return base.GetHashCode(); }

		internal Object Copy() { return (Object)MemberwiseClone(); }

		/// <summary>Copies a game object, or a component's game object, with children and components.</summary>
		public static Object Instantiate(Object original) {
			if (!original) {
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			Component part = original as Component;
			// Only game objects and components are handled here: any other Object, such as a
			// texture or clip, fails the cast to GameObject with InvalidCastException, while Unity
			// clones it.
			GameObject source = part ? part.gameObject : (GameObject)original;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = Clone(source, null, copies);
			copy.name = source.name + "(Clone)";
			foreach (Object o in copies.Values) {
				Remap(o, copies);
			}
			Host.Register(copy);
			return part ? copies[part] : copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Object copy = Instantiate(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> copies) {
			GameObject copy = new GameObject(source.name, source.transform is RectTransform, false);
			copy.tag = source.tag;
			copy.active = source.active;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			if (source.transform is RectTransform) {
				((RectTransform)copy.transform).rect = ((RectTransform)source.transform).rect;
			}
			copy.transform.Attach(parent);
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			foreach (Component c in source.components) {
				if (c is Transform) {
					continue;
				}
				// MemberwiseClone copies every field, private and non-serialized ones too, while
				// Unity's Instantiate carries over only serialized fields and leaves the rest at
				// their initial values.
				Component k = (Component)c.Copy();
				k.owner = copy;
				k.Copied();
				copy.components.Add(k);
				copies[c] = k;
			}
			foreach (Transform child in source.transform.children) {
				Clone(child.gameObject, copy.transform, copies);
			}
			return copy;
		}

		/// <summary>References into the copied hierarchy point at the copies, as the engine does.</summary>
		static void Remap(Object o, Dictionary<Object, Object> copies) {
			if (!(o is MonoBehaviour)) {
				return;
			}
			for (Type t = o.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				// Only fields that directly hold an Object are redirected; Unity also redirects
				// references inside serialized arrays and lists, which this stub leaves pointing
				// into the original hierarchy.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					Object value = f.GetValue(o) as Object;
					Object copy;
					if (!ReferenceEquals(value, null) && copies.TryGetValue(value, out copy)) {
						f.SetValue(o, copy);
					}
				}
			}
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		/// <summary>Destroyed at the end of the frame in which t seconds of scaled time have passed.</summary>
		public static void Destroy(Object obj, float t) { Host.destroys.Add((obj, Time.time + t)); }
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool inScene;

		public string tag { get; set; }
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }

		/// <summary>Adds the given components; a RectTransform takes the place of the Transform.</summary>
		public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0, true) {
			foreach (Type t in components) {
				if (t != typeof(RectTransform)) {
					AddComponent(t);
				}
			}
		}

		internal GameObject(string name, bool rect, bool inScene) {
			this.name = name;
			tag = "Untagged";
			transform = rect ? new RectTransform() : new Transform();
			transform.owner = this;
			components.Add(transform);
			if (inScene) {
				Host.Register(this);
			}
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			active = value;
			Host.Wake(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Public GUIStyle fields are filled as the inspector's serializer fills them; Awake
		/// follows at once when the object is active.</summary>
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				if (f.FieldType == typeof(GUIStyle) && f.GetValue(c) == null) {
					f.SetValue(c, new GUIStyle());
				}
			}
			components.Add(c);
			Host.Wake(this);
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T) {
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public Component GetComponent(string type) {
			return components.Find(c => c.GetType().Name == type);
		}

		/// <summary>Depth first through active objects, this one included.</summary>
		public T GetComponentInChildren<T>() {
			if (!activeInHierarchy) {
				return default(T);
			}
			T found = GetComponent<T>();
			if (found != null) {
				return found;
			}
			foreach (Transform child in transform.children) {
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) {
					return found;
				}
			}
			return default(T);
		}

		public static GameObject Find(string name) {
			return Host.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}

	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }

		public AudioSource audio { get { return owner.GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return owner.GetComponent<Rigidbody>(); } }
		public GUITexture guiTexture { get { return owner.GetComponent<GUITexture>(); } }
		public ParticleEmitter particleEmitter { get { return owner.GetComponent<ParticleEmitter>(); } }
		public Animation animation { get { return owner.GetComponent<Animation>(); } }

		/// <summary>Called on a fresh copy made by Instantiate.</summary>
		internal virtual void Copied() { }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		/// <summary>Calls the named method once t seconds of scaled time have passed.</summary>
		public void Invoke(string methodName, float time) {
			Host.invokes.Add((this, methodName, Time.time + time));
		}

		public void CancelInvoke(string methodName) {
			Host.invokes.RemoveAll(call => call.behaviour == this && call.method == methodName);
		}

		public static void print(object message) { Debug.Log(message); }

		internal override void Copied() {
			awoken = false;
			started = false;
		}
	}

	/// <summary>Position and rotation relative to the parent; scale is always one.</summary>
	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;

		internal void Attach(Transform parent) {
			if (parentTransform != null) {
				parentTransform.children.Remove(this);
			}
			parentTransform = parent;
			if (parent != null) {
				parent.children.Add(this);
			}
		}

		/// <summary>Keeps the world position and rotation, as the engine does.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				Attach(value);
				position = p;
				rotation = r;
				Host.Wake(gameObject);
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }

		public Transform FindChild(string name) {
			return children.Find(c => c.name == name);
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		/// <summary>Turns about the object's own axes.</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) {
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z); }

		/// <summary>Turns about a world axis through a world point, moving and turning the object.</summary>
		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public class RectTransform : Transform {
		/// <summary>
		/// Settable here and copied by Instantiate; in Unity rect is read-only and derived from the
		/// anchors, pivot and size.
		/// </summary>
		public Rect rect { get; set; }
	}
}
