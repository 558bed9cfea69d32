/*
 * Gives the main camera an orthographic projection, and also runs in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraScript : MonoBehaviour {
	public float orthographicSize = 5f;
	public float aspect = 1.7f;
	
	// Use this for initialization
	void Start () {
		// Default values give x from -8.5 to 8.5 and y from -5 to 5, using this object's Camera
		// clip planes.
		Camera.main.projectionMatrix = Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, GetComponent<Camera>().nearClipPlane, GetComponent<Camera>().farClipPlane);
	}
}
