// Stand-in for the Unity engine: objects, game objects and components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		static int lastId;
		internal int id = ++lastId;
		internal bool destroyed;
		string objectName = "";

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		internal virtual bool Dead {
			get { return destroyed; }
		}

		static bool IsNull(Object o) {
			return ReferenceEquals(o, null) || o.Dead;
		}

		public static implicit operator bool(Object o) {
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) {
				return IsNull(a) && IsNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			if (other != null && !(other is Object)) {
				return false;
			}
			return this == (Object)other;
		}

		public override int GetHashCode() {
			return id;
		}

		public override string ToString() {
			return name;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Component component = original as Component;
			GameObject go = component != null ? component.gameObject : (GameObject)original;
			Dictionary<object, Object> copies = new Dictionary<object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(go, null, copies);
			root.name = go.name + "(Clone)";
			root.transform.localPosition = position;
			root.transform.localRotation = rotation;
			foreach (Object copy in copies.Values) {
				if (copy is Component && !(copy is Transform)) {
					Repoint((Component)copy, copies);
				}
			}
			return copies[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, Object> copies) {
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.active = source.active;
			copy.transform.localPos = source.transform.localPos;
			copy.transform.localRot = source.transform.localRot;
			if (parent != null) {
				copy.transform.parentT = parent;
				parent.children.Add(copy.transform);
			}
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			for (int i = 1; i < source.components.Count; i++) {
				// MemberwiseClone copies every field of the component, where Unity's Instantiate
				// carries over only serialized fields.
				Component c = (Component)source.components[i].MemberwiseClone();
				c.id = ++lastId;
				c.destroyed = false;
				c.go = copy;
				MonoBehaviour behaviour = c as MonoBehaviour;
				if (behaviour != null) {
					behaviour.started = false;
				}
				copy.components.Add(c);
				copies[source.components[i]] = c;
			}
			foreach (Transform child in source.transform.children) {
				CopyTree(child.gameObject, copy.transform, copies);
			}
			return copy;
		}

		// Fields that point into the copied tree are pointed at the copy instead.
		static void Repoint(Component copy, Dictionary<object, Object> copies) {
			for (Type t = copy.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = field.GetValue(copy);
					Object replacement;
					if (value != null && copies.TryGetValue(value, out replacement)) {
						field.SetValue(copy, replacement);
					}
				}
			}
		}

		public static void Destroy(Object obj) {
			if (!IsNull(obj)) {
				Host.destroys.Add(obj);
			}
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool inScene = true;
		Transform tr;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			tr = new Transform();
			tr.go = this;
			components.Add(tr);
			Host.all.Add(this);
			Host.scene.Add(this);
		}

		public Transform transform {
			get { return tr; }
		}

		public bool activeInHierarchy {
			get { return active && (tr.parentT == null || tr.parentT.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only the flag changes in this stub; Unity also sends OnEnable or OnDisable to the
		/// object's behaviours.
		/// </summary>
		public void SetActive(bool value) {
			active = value;
		}

		public bool CompareTag(string tag) {
			return this.tag == tag;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType) {
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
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
			foreach (Component c in components) {
				if (c.GetType().Name == type) {
					return c;
				}
			}
			return null;
		}

		public void SendMessage(string methodName) {
			SendMessage(methodName, null);
		}

		public void SendMessage(string methodName, object value) {
			foreach (Component c in components.ToArray()) {
				MonoBehaviour behaviour = c as MonoBehaviour;
				if (behaviour != null) {
					Host.Call(behaviour, methodName, value);
				}
			}
		}

		public static GameObject Find(string name) {
			foreach (GameObject go in Host.scene) {
				if (go.name == name && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) {
			foreach (GameObject go in Host.scene) {
				if (go.tag == tag && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}
	}

	public class Component : Object {
		internal GameObject go;

		internal override bool Dead {
			get { return destroyed || ReferenceEquals(go, null) || go.destroyed; }
		}

		public GameObject gameObject {
			get { return go; }
		}

		public Transform transform {
			get { return go.transform; }
		}

		public string tag {
			get { return go.tag; }
			set { go.tag = value; }
		}

		public override string name {
			get { return go.name; }
			set { go.name = value; }
		}

		public T GetComponent<T>() {
			return go.GetComponent<T>();
		}

		public Component GetComponent(string type) {
			return go.GetComponent(type);
		}

		public bool CompareTag(string tag) {
			return go.CompareTag(tag);
		}

		public void SendMessage(string methodName) {
			go.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value) {
			go.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute {
	}
}
