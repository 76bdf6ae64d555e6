// Plain stand-in for the Unity engine, written from what the scripts in src/ call: a transform
// with world position and rotation, whose children follow it. Not the engine itself.
using System.Collections.Generic;

namespace UnityEngine {

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
				position = p;
				rotation = r;
			}
		}

		public Transform root {
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public Vector3 position {
			// Unlike Unity, this stub has no scale: a child's world position is its parent's
			// position plus the rotated local position, where Unity also scales localPosition by
			// the parents' scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		public void Rotate(float x, float y, float z) {
			rotation = rotation * Quaternion.Euler(x, y, z);
		}

		public void Rotate(Vector3 axis, float angle) {
			rotation = rotation * Quaternion.AngleAxis(angle, axis);
		}

		public void Translate(float x, float y, float z) {
			position = position + rotation * new Vector3(x, y, z);
		}

		public void LookAt(Vector3 point) {
			Vector3 direction = point - position;
			if (direction.magnitude > 1e-6f) {
				rotation = Quaternion.LookRotation(direction);
			}
		}

		public Vector3 TransformDirection(Vector3 direction) {
			return rotation * direction;
		}

		internal override Component CopyTo(GameObject target) {
			Transform copy = (Transform)base.CopyTo(target);
			copy.children = new List<Transform>();
			copy.parentTransform = null;
			return copy;
		}

		internal void AttachCopy(Transform copiedParent) {
			parentTransform = copiedParent;
			copiedParent.children.Add(this);
		}
	}
}
