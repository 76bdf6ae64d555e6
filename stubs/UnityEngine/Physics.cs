// Plain stand-in for the Unity engine, written from what the scripts in src/ call: box colliders
// along the world axes, bodies moved by velocity, ray casts, a character controller and a
// navigation agent that walks straight. No gravity, no bouncing. Not the engine itself.

namespace UnityEngine {

	public class Collider : Component {
		public bool enabled { get; set; } = true;
		public bool isTrigger;

		internal virtual Vector3 min { get { return transform.position; } }
		internal virtual Vector3 max { get { return transform.position; } }

		internal bool hasBody {
			get { return GetComponentInParent<Rigidbody>() != null; }
		}

		internal bool takesPart {
			get { return enabled && !destroyed && gameObject.inScene && gameObject.activeInHierarchy; }
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal override Vector3 min { get { return transform.position + center - size / 2; } }
		internal override Vector3 max { get { return transform.position + center + size / 2; } }
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1f;

		// One default physics step (0.02 s) of the force.
		public void AddForce(Vector3 force) {
			velocity = velocity + force * 0.02f / mass;
		}
	}

	public class Collision {
		public GameObject gameObject { get; internal set; }
	}

	public struct RaycastHit {
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics {
		internal const float touch = 1e-4f;

		// Unlimited length; the nearest collider whose box the ray enters, skipping those that
		// hold its origin.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) {
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			foreach (Collider c in Engine.Colliders()) {
				float enter;
				float exit;
				if (Slabs(origin, d, c.min, c.max, out enter, out exit) && enter >= 0 && enter < best) {
					best = enter;
					hit = new RaycastHit { collider = c, point = origin + d * enter, distance = enter };
				}
			}
			return hit.collider != null;
		}

		// Where a ray from o along d is inside the box: false if it misses or only grazes it.
		internal static bool Slabs(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float enter, out float exit) {
			enter = float.MinValue;
			exit = float.MaxValue;
			for (int axis = 0; axis < 3; axis++) {
				if (System.Math.Abs(d[axis]) < 1e-7f) {
					if (o[axis] <= min[axis] || o[axis] >= max[axis]) {
						return false;
					}
					continue;
				}
				float t1 = (min[axis] - o[axis]) / d[axis];
				float t2 = (max[axis] - o[axis]) / d[axis];
				enter = System.Math.Max(enter, System.Math.Min(t1, t2));
				exit = System.Math.Min(exit, System.Math.Max(t1, t2));
			}
			return exit > enter && exit > 0;
		}

		internal static bool Overlap(Vector3 aMin, Vector3 aMax, Vector3 bMin, Vector3 bMax, float margin) {
			for (int axis = 0; axis < 3; axis++) {
				if (aMin[axis] >= bMax[axis] + margin || bMin[axis] >= aMax[axis] + margin) {
					return false;
				}
			}
			return true;
		}
	}

	public class CharacterController : Component {
		public bool enabled { get; set; } = true;

		// Moves unless the body would then overlap a solid collider that it did not overlap before;
		// bodies with a Rigidbody (bullets) don't stop it.
		public void Move(Vector3 motion) {
			if (!enabled) {
				return;
			}
			foreach (Collider own in gameObject.GetComponentsInTree<Collider>()) {
				if (own.isTrigger || !own.takesPart) {
					continue;
				}
				foreach (Collider other in Engine.Colliders()) {
					if (other.isTrigger || other.hasBody || other.transform.root == transform.root) {
						continue;
					}
					bool before = Physics.Overlap(own.min, own.max, other.min, other.max, -Physics.touch);
					bool after = Physics.Overlap(own.min + motion, own.max + motion, other.min, other.max, -Physics.touch);
					if (after && !before) {
						return;
					}
				}
			}
			transform.position = transform.position + motion;
		}

		public void SimpleMove(Vector3 speed) {
			Move(new Vector3(speed.x, 0, speed.z) * Time.deltaTime);
		}
	}

	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		internal Vector3 destination;
		internal bool hasDestination;

		public bool SetDestination(Vector3 target) {
			destination = target;
			hasDestination = true;
			return true;
		}

		// Walks straight to the destination, facing the way it walks; nothing stops it.
		internal void Walk(float deltaTime) {
			Vector3 gap = destination - transform.position;
			float step = speed * deltaTime;
			if (!hasDestination || gap.magnitude < 1e-4f || step <= 0) {
				return;
			}
			Vector3 move = gap.magnitude <= step ? gap : gap.normalized * step;
			transform.position = transform.position + move;
			Vector3 flat = new Vector3(move.x, 0, move.z);
			if (flat.magnitude > 1e-6f) {
				transform.rotation = Quaternion.LookRotation(flat);
			}
		}
	}
}
