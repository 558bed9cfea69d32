// Stand-in for the Unity engine: the transform hierarchy (position and rotation; no scale).
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		internal Vector3 localPos;
		internal Quaternion localRot = Quaternion.identity;
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();

		internal Transform() {
		}

		public Transform parent {
			get { return parentT; }
			set { SetParent(value); }
		}

		public void SetParent(Transform parent) {
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			if (parentT != null) {
				parentT.children.Remove(this);
			}
			parentT = parent;
			if (parent != null) {
				parent.children.Add(this);
			}
			position = worldPosition;
			rotation = worldRotation;
		}

		public Vector3 position {
			get { return parentT == null ? localPos : parentT.rotation * localPos + parentT.position; }
			set { localPos = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
		}

		public Quaternion rotation {
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 localPosition {
			get { return localPos; }
			set { localPos = value; }
		}

		public Quaternion localRotation {
			get { return localRot; }
			set { localRot = value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles {
			get { return localRot.eulerAngles; }
			set { localRot = Quaternion.Euler(value); }
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}
}
