/*
 * Turns the cannon around the world origin from touch input and, off mobile, the keyboard axes.
 * The main camera's yaw and pitch follow it. Update converts speed factors into per-frame angles,
 * and ChangeRotation applies them. While a shake plays, the camera rotation is read from and
 * written to the shake's origin rotation instead of the camera.
 */
using UnityEngine;

public class CannonRotate : MonoBehaviour {
	public Transform cannonController = null;
	
	private InputControl inputControl = null;
	
	private ShakeEffect shakeEffect;
	
    private bool processKeyboard;
	
	/// <summary>
	/// Elevation in degrees, applied as a negative X Euler angle and clamped to [minimumY,
	/// maximumY] whenever it changes.
	/// </summary>
	private float rotationValue = 15f;
	
	public float minimumY = 10f;
	public float maximumY = 30f;
		
	private void Start() {
		inputControl = cannonController.GetComponent<InputControl>();
        processKeyboard = Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android;
		shakeEffect = Camera.main.GetComponent<ShakeEffect>();
		// Clamps and applies the starting elevation at once, before any input arrives.
		ChangeRotation(0, true); // default rotation value
	}

    private void Update() {
		float horizontalAngle = 0;
		float verticalAngle = 0;
		
        // get values from input controller
        verticalAngle = inputControl.VerSpeedFactor * inputControl.touchSensitivityY * Time.deltaTime;
        horizontalAngle = inputControl.HorSpeedFactor * inputControl.touchSensitivityX * Time.deltaTime;
        if (processKeyboard) {
            float verticalAngleKeyboard = Input.GetAxis("Vertical") * inputControl.keyboardSensitivityY * Time.deltaTime;
            float horizontalAngleKeyboard = Input.GetAxis("Horizontal") * inputControl.keyboardSensitivityX * Time.deltaTime;
            // Per axis, the keyboard replaces the touch value only when its magnitude is larger,
            // so the two are never added together.
            if (Mathf.Abs(verticalAngleKeyboard) > Mathf.Abs(verticalAngle)) {
                verticalAngle = verticalAngleKeyboard;
            }
            if (Mathf.Abs(horizontalAngleKeyboard) > Mathf.Abs(horizontalAngle)) {
                horizontalAngle = horizontalAngleKeyboard;
            }
        }
		// change rotation
        if (horizontalAngle != 0 || verticalAngle != 0) {
            bool yChanged = false;
            if (verticalAngle != 0) {
                rotationValue += verticalAngle;
                yChanged = true;
            }
            // yChanged is false for pure yaw, so the X angles are left as they were and no
            // clamping happens.
            ChangeRotation(horizontalAngle, yChanged);
		}
    }
	
	/// <summary>
	/// Changes the rotation.
	/// </summary>
	/// <param name='horizontalAngle'>
	/// Rotation around the Y axis.
	/// </param>
	/// <param name='yChanged'>
	/// If the rotation around the X axis was changed.
	/// </param>
	private void ChangeRotation(float horizontalAngle, bool yChanged) {
		Vector3 cameraRotation;
		if (!shakeEffect.isPlaying()) {
			cameraRotation = Camera.main.transform.localEulerAngles;
		} else {
			cameraRotation = shakeEffect.OriginRotationEuler;
		}
		if (horizontalAngle != 0) {
			// The cannon orbits the vertical axis through the world origin, and the camera's yaw
			// gets the same angle.
			transform.RotateAround(Vector3.zero, Vector3.up, horizontalAngle);
			cameraRotation.y += horizontalAngle;
		}
		Vector3 cannonRotation = transform.localEulerAngles;
		if (yChanged) {
			rotationValue = Mathf.Clamp(rotationValue, minimumY, maximumY);
			cannonRotation.x = -rotationValue;
			// The camera pitches a quarter as much: an elevation of 20 gives the cannon -20 and
			// the camera -5.
			cameraRotation.x = -rotationValue/4;
		}
		transform.localEulerAngles = cannonRotation;
		if (!shakeEffect.isPlaying()) {
		    Camera.main.transform.localEulerAngles = cameraRotation;
		} else {
		    shakeEffect.OriginRotationEuler = cameraRotation;
		}
	}
}
