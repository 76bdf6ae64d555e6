// Plain stand-in for the Unity engine, written from what the scripts in src/ call: objects,
// components and their look-ups. Not the engine itself.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		internal int id = Engine.nextId++;

		public virtual string name { get; set; }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return o != null;
		}

		public static void Destroy(Object obj, float t = 0f) {
			if (obj != null) {
				Engine.ScheduleDestroy(obj, t);
			}
		}

		/// <summary>
		/// Only a GameObject can be copied here: a component fails the cast, unlike Unity, which
		/// copies the component's object and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Engine.Copy((GameObject)original, position, rotation);
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;
		bool active = true;

		/// <summary>
		/// Any string is taken as a tag, unlike Unity, which throws when a tag is not defined in
		/// the project.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		// For Instantiate: the original's own state; the copied components are added after.
		internal GameObject(GameObject original) {
			name = original.name;
			tag = original.tag;
			active = original.active;
			Engine.objects.Add(this);
		}

		internal void SetTransform(Transform t) {
			transform = t;
		}

		// Prefabs are kept out of the scene: never found, never updated, only copied.
		internal bool isPrefab {
			get { return transform.root.gameObject.prefab; }
		}

		internal bool inScene {
			get { return !destroyed && !isPrefab; }
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			Engine.Attach(c, this);
			if (c is MonoBehaviour script && inScene) {
				Engine.Awake(script);
			}
			return c;
		}

		/// <summary>
		/// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
		/// </summary>
		public void SetActive(bool value) {
			active = value;
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T GetComponent<T>() where T : class {
			foreach (Component c in components) {
				if (c is T t && !c.destroyed) {
					return t;
				}
			}
			return null;
		}

		public Component GetComponent(string type) {
			foreach (Component c in components) {
				if (c.GetType().Name == type && !c.destroyed) {
					return c;
				}
			}
			return null;
		}

		/// <summary>
		/// Inactive objects are searched too, unlike Unity, which skips them by default.
		/// </summary>
		public T GetComponentInChildren<T>() where T : class {
			T own = GetComponent<T>();
			if (own != null) {
				return own;
			}
			foreach (Transform child in transform.children) {
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) {
					return found;
				}
			}
			return null;
		}

		public T GetComponentInParent<T>() where T : class {
			for (Transform t = transform; t != null; t = t.parent) {
				T found = t.gameObject.GetComponent<T>();
				if (found != null) {
					return found;
				}
			}
			return null;
		}

		internal List<T> GetComponentsInTree<T>() where T : Component {
			List<T> found = new List<T>();
			foreach (Component c in components) {
				if (c is T t && !c.destroyed) {
					found.Add(t);
				}
			}
			foreach (Transform child in transform.children) {
				found.AddRange(child.gameObject.GetComponentsInTree<T>());
			}
			return found;
		}

		public static GameObject Find(string name) {
			foreach (GameObject go in Engine.objects) {
				if (go.inScene && go.activeInHierarchy && go.name == name) {
					return go;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// An undefined tag gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.objects) {
				if (go.inScene && go.activeInHierarchy && go.tag == tag) {
					found.Add(go);
				}
			}
			return found.ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>() where T : class {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(string type) {
			return gameObject.GetComponent(type);
		}

		public T GetComponentInChildren<T>() where T : class {
			return gameObject.GetComponentInChildren<T>();
		}

		public T GetComponentInParent<T>() where T : class {
			return gameObject.GetComponentInParent<T>();
		}

		// A copy for Instantiate; components with state of their own copy it here.
		internal virtual Component CopyTo(GameObject target) {
			Component copy = (Component)MemberwiseClone();
			copy.id = Engine.nextId++;
			copy.gameObject = target;
			return copy;
		}
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;

		public bool isActiveAndEnabled {
			get { return enabled && !destroyed && gameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}
}
