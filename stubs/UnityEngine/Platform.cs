// Stand-in for the Unity engine: time, screen, platform and input, all set by the host.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Screen {
		public static int width { get; set; } = 2048;
		public static int height { get; set; } = 1536;
	}

	public enum RuntimePlatform { IPhonePlayer, Android, LinuxPlayer }

	public static class Application {
		public static RuntimePlatform platform {
			get { return RuntimePlatform.LinuxPlayer; }
		}

		public static bool isEditor {
			get { return false; }
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		static Vector3 mouse;
		static bool mouseDown;
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		// Pixels from the bottom left of the screen.
		public static Vector3 mousePosition {
			get { return mouse; }
		}

		public static bool GetMouseButton(int button) {
			return button == 0 && mouseDown;
		}

		/// <summary>
		/// An unknown axis gives 0 in this stub; Unity throws an ArgumentException for an axis not
		/// set up in its input settings.
		/// </summary>
		public static float GetAxis(string axisName) {
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}

		public static Touch[] touches {
			get { return new Touch[0]; }
		}

		public static void SetMouse(float x, float y, bool buttonDown) {
			mouse = new Vector3(x, y, 0f);
			mouseDown = buttonDown;
		}

		public static void SetAxis(string axis, float value) {
			axes[axis] = value;
		}

		internal static void Reset() {
			SetMouse(0f, 0f, false);
			axes.Clear();
		}
	}
}
