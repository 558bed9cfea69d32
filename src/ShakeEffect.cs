using UnityEngine;

/// <summary>
/// Shakes the camera after a shot. While it plays, the camera's rotation is the origin plus a
/// fading random offset; at the end the camera is set back on the origin. Scripts that turn the
/// camera meanwhile change the origin instead.
/// </summary>
public class ShakeEffect : MonoBehaviour {
	public float duration = 0.4f;
	/// <summary>
	/// Largest offset in degrees, at the start of the shake.
	/// </summary>
	public float intensity = 1.5f;
	
	private Vector3 originRotationEuler;
	private float shakeTime;
	private bool playing;
	
	public Vector3 OriginRotationEuler {
		get {
			return originRotationEuler;
		}
		set {
			originRotationEuler = value;
		}
	}
	
	public bool isPlaying() {
		return playing;
	}
	
	public void Shake() {
		if (!playing) {
			originRotationEuler = transform.localEulerAngles;
			playing = true;
		}
		shakeTime = 0;
	}
	
	// Update is called once per frame
	private void Update () {
		if (!playing) {
			return;
		}
		shakeTime += Time.deltaTime;
		if (shakeTime < duration) {
			float strength = intensity * (1 - shakeTime / duration);
			transform.localEulerAngles = originRotationEuler + new Vector3(Random.Range(-strength, strength), Random.Range(-strength, strength), 0);
		} else {
			transform.localEulerAngles = originRotationEuler;
			playing = false;
		}
	}
}
