// Stand-in for the Unity engine: bodies and boxes for the host's simple physics step (see Host).
namespace UnityEngine {
	public class Rigidbody : Component {
		public float mass = 1f;
		public Vector3 velocity;

		// The force acts over one physics step of 0.02 s.
		public void AddForce(Vector3 force) {
			velocity += force / mass * 0.02f;
		}
	}

	public class Collider : Component {
	}

	// An axis-aligned box around the object's world position; rotation and scale are not modelled.
	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;

		internal bool Overlaps(BoxCollider other) {
			Vector3 d = transform.position - other.transform.position;
			Vector3 reach = (size + other.size) * 0.5f;
			return Mathf.Abs(d.x) <= reach.x && Mathf.Abs(d.y) <= reach.y && Mathf.Abs(d.z) <= reach.z;
		}
	}

	public class Collision {
		GameObject other;

		internal Collision(GameObject other) {
			this.other = other;
		}

		public GameObject gameObject {
			get { return other; }
		}
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
	}
}
