// Plain stand-in for the Unity engine, written from what the scripts in src/ call: time, input,
// levels and the frame loop that a host program drives. Not the engine itself.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public enum KeyCode {
		None, W, R, T, CapsLock, Escape, F1, F2, Mouse0
	}

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Cursor {
		public static bool visible = true;
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; } = "";

		// Takes effect at the end of the frame; the name keeps its old value until then.
		public static void LoadLevel(string name) {
			Engine.pendingLevel = name;
		}

		public static void Quit() {
			Engine.quit = true;
		}
	}

	public static class Input {
		static HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> last = new HashSet<KeyCode>();
		static float mouseX;

		public static bool mousePresent { get { return true; } }

		// The host sets the keys held and the mouse's X axis for the coming frame.
		public static void Set(IEnumerable<KeyCode> keys, float mouseXAxis) {
			last = held;
			held = new HashSet<KeyCode>(keys);
			mouseX = mouseXAxis;
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !last.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && last.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		public static float GetAxis(string axis) {
			if (axis == "Mouse X") {
				return mouseX;
			}
			return axis == "Vertical" && GetKey(KeyCode.W) ? 1f : 0f;
		}
	}

	// What the host program drives: the levels it can build, and the frames it runs.
	public static class Engine {
		internal static int nextId;
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Component> components = new List<Component>();
		static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static double clock;
		internal static string pendingLevel;
		public static bool quit;
		public static int loads;

		public static void AddLevel(string name, Action build) {
			levels[name] = build;
		}

		// Every scene object goes, the level's builder makes the new scene and its clock restarts.
		public static void LoadLevel(string name) {
			foreach (GameObject go in objects) {
				go.destroyed = true;
				foreach (Component c in go.components) {
					c.destroyed = true;
				}
			}
			objects = new List<GameObject>();
			components = new List<Component>();
			destroys.Clear();
			contacts.Clear();
			pendingLevel = null;
			loads++;
			Application.loadedLevelName = name;
			Time.timeSinceLevelLoad = 0;
			levels[name]();
		}

		// A GameObject kept out of the scene, to be copied by Instantiate.
		public static GameObject Prefab(string name) {
			GameObject go = new GameObject(name);
			go.prefab = true;
			return go;
		}

		public static IEnumerable<GameObject> SceneObjects() {
			foreach (GameObject go in objects.ToArray()) {
				if (go.inScene) {
					yield return go;
				}
			}
		}

		// One frame of the given length in seconds; ui runs where the engine handles clicks. New
		// scripts also start before the physics step, so that Start comes before their first
		// collision message, as in the engine.
		public static void Frame(float seconds, Action ui = null) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			clock += Time.deltaTime;
			StartScripts();
			PhysicsStep();
			StartScripts();
			if (ui != null) {
				ui();
			}
			foreach (MonoBehaviour script in Scripts()) {
				if (script.started && script.isActiveAndEnabled) {
					Send(script, "Update");
				}
			}
			foreach (Component c in components.ToArray()) {
				if (c is NavMeshAgent agent && agent.isActiveAndEnabled && agent.gameObject.inScene) {
					agent.Walk(Time.deltaTime);
				}
			}
			DestroyDue();
			if (pendingLevel != null) {
				LoadLevel(pendingLevel);
			}
		}

		internal static void Attach(Component c, GameObject go) {
			c.gameObject = go;
			go.components.Add(c);
			components.Add(c);
		}

		internal static void Awake(MonoBehaviour script) {
			Send(script, "Awake");
		}

		internal static IEnumerable<Collider> Colliders() {
			foreach (Component c in components.ToArray()) {
				if (c is Collider collider && collider.takesPart) {
					yield return collider;
				}
			}
		}

		static IEnumerable<MonoBehaviour> Scripts() {
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour script && !script.destroyed && script.gameObject.inScene) {
					yield return script;
				}
			}
		}

		static void StartScripts() {
			foreach (MonoBehaviour script in Scripts()) {
				if (!script.started && script.isActiveAndEnabled) {
					script.started = true;
					Send(script, "Start");
				}
			}
		}

		// Calls a script's message by name, as the engine does; an exception is reported and the
		// frame goes on.
		static void Send(MonoBehaviour script, string message, object argument = null) {
			Type type = script.GetType();
			MethodInfo method;
			if (!messages.TryGetValue((type, message), out method)) {
				method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				messages[(type, message)] = method;
			}
			if (method == null) {
				return;
			}
			try {
				method.Invoke(script, method.GetParameters().Length == 0 ? null : new object[] { argument });
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(type.Name + "." + message + ": " + e.InnerException);
			}
		}

		static void SendAll(GameObject go, string message, object argument) {
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour script && !script.destroyed) {
					Send(script, message, argument);
				}
			}
		}

		internal static void ScheduleDestroy(Object obj, float delay) {
			destroys.Add(new KeyValuePair<Object, double>(obj, clock + delay));
		}

		static void DestroyDue() {
			foreach (KeyValuePair<Object, double> due in destroys.ToArray()) {
				if (due.Value > clock + 1e-6) {
					continue;
				}
				destroys.Remove(due);
				if (due.Key is GameObject go) {
					foreach (Component c in go.GetComponentsInTree<Component>()) {
						c.gameObject.destroyed = true;
						c.destroyed = true;
					}
					if (go.transform.parent != null) {
						go.transform.parent.children.Remove(go.transform);
					}
				} else {
					due.Key.destroyed = true;
				}
			}
			objects.RemoveAll(go => go.destroyed);
			components.RemoveAll(c => c.destroyed);
		}

		// Copies a GameObject with its children and components; fields that point inside the
		// original's hierarchy point at the copy's counterparts.
		internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(original, null, map);
			copy.name = original.name + "(Clone)";
			copy.SetActive(true);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (Object o in map.Values) {
				if (o is Component c) {
					Remap(c, map);
					if (c is MonoBehaviour script) {
						scripts.Add(script);
					}
				}
			}
			foreach (MonoBehaviour script in scripts) {
				Awake(script);
			}
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(original);
			map[original] = go;
			foreach (Component c in original.components) {
				Component copy = c.CopyTo(go);
				go.components.Add(copy);
				components.Add(copy);
				map[c] = copy;
				if (copy is Transform t) {
					go.SetTransform(t);
				}
			}
			if (parent != null) {
				go.transform.AttachCopy(parent);
			}
			foreach (Transform child in original.transform.children.ToArray()) {
				CopyTree(child.gameObject, go.transform, map);
			}
			return go;
		}

		static void Remap(Component c, Dictionary<Object, Object> map) {
			for (Type type = c.GetType(); type != typeof(Component); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					Object value = field.GetValue(c) as Object;
					Object counterpart;
					if ((object)value != null && map.TryGetValue(value, out counterpart)) {
						field.SetValue(c, counterpart);
					}
				}
			}
		}

		static void PhysicsStep() {
			List<(Collider, Collider, bool)> enters = new List<(Collider, Collider, bool)>();
			foreach (Component c in components.ToArray()) {
				if (c is Rigidbody body && !body.destroyed && body.gameObject.inScene && body.gameObject.activeInHierarchy) {
					MoveBody(body, enters);
				}
			}
			List<Collider> all = new List<Collider>(Colliders());
			contacts.RemoveWhere(pair => !pair.Item1.takesPart || !pair.Item2.takesPart
				|| !Physics.Overlap(pair.Item1.min, pair.Item1.max, pair.Item2.min, pair.Item2.max, Physics.touch));
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i];
					Collider b = all[j];
					if (a.transform.root == b.transform.root || contacts.Contains((a, b))
						|| !Physics.Overlap(a.min, a.max, b.min, b.max, -Physics.touch)) {
						continue;
					}
					bool trigger = a.isTrigger || b.isTrigger;
					if (trigger || a.hasBody != b.hasBody) {
						contacts.Add((a, b));
						enters.Add((a, b, trigger));
					}
				}
			}
			foreach ((Collider a, Collider b, bool trigger) in enters) {
				if (trigger) {
					SendAll(a.gameObject, "OnTriggerEnter", b);
					SendAll(b.gameObject, "OnTriggerEnter", a);
				} else {
					SendAll(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
					SendAll(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
				}
			}
		}

		// Tests the body along its whole path of the frame; it stops where it first hits a solid
		// collider. Two bodies pass each other: with no gravity here, a bullet stopped by a hit
		// would otherwise stay in the way of the shots after it.
		static void MoveBody(Rigidbody body, List<(Collider, Collider, bool)> enters) {
			Vector3 path = body.velocity * Time.deltaTime;
			if (path.magnitude < 1e-7f) {
				return;
			}
			float first = 1f;
			Collider hitOwn = null;
			Collider hitOther = null;
			foreach (Collider own in body.gameObject.GetComponentsInTree<Collider>()) {
				if (own.isTrigger || !own.takesPart) {
					continue;
				}
				Vector3 half = (own.max - own.min) / 2;
				foreach (Collider other in Colliders()) {
					if (other.isTrigger || other.hasBody || other.transform.root == body.transform.root
						|| contacts.Contains((own, other)) || contacts.Contains((other, own))) {
						continue;
					}
					float enter;
					float exit;
					if (Physics.Slabs(own.min + half, path, other.min - half, other.max + half, out enter, out exit)
						&& enter < first) {
						first = System.Math.Max(enter, 0);
						hitOwn = own;
						hitOther = other;
					}
				}
			}
			body.transform.position = body.transform.position + path * first;
			if (hitOther != null) {
				body.velocity = Vector3.zero;
				(Collider, Collider) pair = hitOwn.id < hitOther.id ? (hitOwn, hitOther) : (hitOther, hitOwn);
				contacts.Add(pair);
				enters.Add((pair.Item1, pair.Item2, false));
			}
		}
	}
}
