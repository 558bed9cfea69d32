// Stand-in for the Unity engine: camera, renderer and audio components. Sounds are reported, not played.
using System.Globalization;

namespace UnityEngine {
	public class Camera : Behaviour {
		public Matrix4x4 projectionMatrix = Matrix4x4.identity;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;

		public static Camera main {
			get {
				foreach (GameObject go in Host.scene) {
					// Unlike in Unity, a disabled Camera component still counts here; only its
					// object must be active.
					if (go.tag == "MainCamera" && go.activeInHierarchy) {
						Camera camera = go.GetComponent<Camera>();
						if (camera != null) {
							return camera;
						}
					}
				}
				return null;
			}
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class AudioSource : Behaviour {
		public float volume = 1f;

		public void PlayOneShot(AudioClip clip) {
			PlayOneShot(clip, 1f);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale) {
			if (clip != null) {
				Host.Tell("sound " + clip.name + " volume " + (volumeScale * volume * AudioListener.volume).ToString("F2", CultureInfo.InvariantCulture));
			}
		}
	}

	public class AudioListener : Behaviour {
		public static float volume = 1f;
	}
}
