// Stand-in for the Unity engine: the frame loop and the scene, driven by the host program and the tests.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public static class Host {
		public const float FrameTime = 1f / 60f;
		public static List<string> Reports = new List<string>();
		public static Action<string> Report;

		// Every object not yet destroyed (for Reset), and those of them in the scene, in creation order.
		internal static List<GameObject> all = new List<GameObject>();
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Object> destroys = new List<Object>();
		static HashSet<long> overlaps = new HashSet<long>();
		static double clock, realClock;
		static Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		public static List<GameObject> Objects {
			get { return new List<GameObject>(scene); }
		}

		public static void Tell(string line) {
			Reports.Add(line);
			if (Report != null) {
				Report(line);
			}
		}

		/// <summary>
		/// Unity also calls Awake, OnEnable, FixedUpdate and LateUpdate and may call OnGUI several
		/// times a frame. This loop calls only Start, Update and OnGUI, once each, and it steps
		/// physics after Update rather than before it.
		/// </summary>
		public static void Frame() {
			// The clocks run in double so that whole seconds come out whole.
			realClock += 1.0 / 60.0;
			clock += Time.timeScale / 60.0;
			Time.realtimeSinceStartup = (float)realClock;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time = (float)clock;

			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour b in behaviours) {
				if (!b.started && Runs(b)) {
					b.started = true;
					Call(b, "Start", null);
				}
			}
			foreach (MonoBehaviour b in behaviours) {
				if (b.started && Runs(b)) {
					Call(b, "Update", null);
				}
			}
			Step(Time.deltaTime);
			GUI.BeginPass();
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.started && Runs(b)) {
					Call(b, "OnGUI", null);
				}
			}
			ApplyDestroys();
		}

		public static void Run(float seconds) {
			int frames = (int)Math.Ceiling(seconds / FrameTime - 0.0001);
			for (int i = 0; i < frames; i++) {
				Frame();
			}
		}

		public static void Reset() {
			foreach (GameObject go in all) {
				go.destroyed = true;
			}
			all.Clear();
			scene.Clear();
			destroys.Clear();
			overlaps.Clear();
			clock = realClock = 0;
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0f;
			Time.timeScale = 1f;
			Input.Reset();
			GUI.BeginPass();
			Screen.width = 2048;
			Screen.height = 1536;
			AudioListener.volume = 1f;
			Reports.Clear();
		}

		public static void Prefab(GameObject go) {
			go.inScene = false;
			scene.Remove(go);
			foreach (Transform child in go.transform.children) {
				Prefab(child.gameObject);
			}
		}

		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in scene) {
				foreach (Component c in go.components) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && Runs(b)) {
						list.Add(b);
					}
				}
			}
			return list;
		}

		static bool Runs(MonoBehaviour b) {
			return !b.Dead && b.go.inScene && b.enabled && b.go.activeInHierarchy;
		}

		// Moves the bodies, then reports boxes that have just begun to touch.
		static void Step(float dt) {
			List<BoxCollider> boxes = new List<BoxCollider>();
			foreach (GameObject go in scene) {
				if (!go.activeInHierarchy) {
					continue;
				}
				foreach (Component c in go.components) {
					Rigidbody body = c as Rigidbody;
					if (body != null) {
						// Bodies get gravity with no drag and no contact response, so unlike in
						// Unity's physics a body passes through whatever it touches.
						body.velocity += Physics.gravity * dt;
						body.transform.position += body.velocity * dt;
					}
				}
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box != null) {
					boxes.Add(box);
				}
			}
			HashSet<long> now = new HashSet<long>();
			List<GameObject> hits = new List<GameObject>();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					GameObject a = boxes[i].go, b = boxes[j].go;
					if (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) {
						continue;
					}
					if (boxes[i].Overlaps(boxes[j])) {
						long key = ((long)a.id << 32) | (uint)b.id;
						now.Add(key);
						if (!overlaps.Contains(key)) {
							hits.Add(a);
							hits.Add(b);
						}
					}
				}
			}
			overlaps = now;
			for (int i = 0; i < hits.Count; i += 2) {
				hits[i].SendMessage("OnCollisionEnter", new Collision(hits[i + 1]));
				hits[i + 1].SendMessage("OnCollisionEnter", new Collision(hits[i]));
			}
		}

		static void ApplyDestroys() {
			List<Object> list = new List<Object>(destroys);
			destroys.Clear();
			foreach (Object o in list) {
				GameObject go = o as GameObject;
				Component c = o as Component;
				if (!ReferenceEquals(go, null)) {
					if (!ReferenceEquals(go.transform.parentT, null)) {
						go.transform.parentT.children.Remove(go.transform);
					}
					Remove(go);
				} else if (!ReferenceEquals(c, null) && !ReferenceEquals(c.go, null)) {
					c.go.components.Remove(c);
				}
				o.destroyed = true;
			}
		}

		static void Remove(GameObject go) {
			go.destroyed = true;
			scene.Remove(go);
			all.Remove(go);
			foreach (Transform child in go.transform.children) {
				Remove(child.gameObject);
			}
		}

		// Calls a script method by name, with the value if the method takes one parameter.
		internal static void Call(MonoBehaviour target, string name, object value) {
			MethodInfo method = FindMethod(target.GetType(), name);
			if (method == null) {
				return;
			}
			try {
				method.Invoke(target, method.GetParameters().Length == 1 ? new object[] { value } : null);
			} catch (TargetInvocationException e) {
				// Unity logs a script's exception and carries on with the frame, but here the
				// exception is rethrown, which ends the frame at that script.
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		static MethodInfo FindMethod(Type type, string name) {
			Dictionary<string, MethodInfo> cache;
			if (!methods.TryGetValue(type, out cache)) {
				cache = new Dictionary<string, MethodInfo>();
				methods[type] = cache;
			}
			MethodInfo found;
			if (cache.TryGetValue(name, out found)) {
				return found;
			}
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters().Length <= 1) {
						found = m;
						break;
					}
				}
			}
			cache[name] = found;
			return found;
		}
	}
}
