using UnityEngine;

/// <summary>
/// Takes the on-screen controls. The movement buttons set the speed factors for CannonRotate while
/// they are held; the fire button charges the force and fires on release.
/// </summary>
public class InputControl : MonoBehaviour {
	/// <summary>
	/// Degrees a second at a speed factor of 1.
	/// </summary>
	public float touchSensitivityX = 30f;
	public float touchSensitivityY = 10f;
	public float keyboardSensitivityX = 30f;
	public float keyboardSensitivityY = 10f;
	
	/// <summary>
	/// Seconds of holding the fire button until the force is full.
	/// </summary>
	public float chargeTime = 1.5f;
	
	private float horSpeedFactor;
	private float verSpeedFactor;
	private float forceScale;
	
	private FireScript fireScript;
	
	// Use this for initialization
	private void Start () {
		fireScript = GetComponent<FireScript>();
	}
	
	public float HorSpeedFactor {
		get {
			return horSpeedFactor;
		}
	}
	
	public float VerSpeedFactor {
		get {
			return verSpeedFactor;
		}
	}
	
	public void ResetMovement() {
		horSpeedFactor = 0;
		verSpeedFactor = 0;
	}
	
	public void LeftSlowCallback() {
		horSpeedFactor = -0.5f;
	}
	
	public void LeftFastCallback() {
		horSpeedFactor = -1f;
	}
	
	public void RightSlowCallback() {
		horSpeedFactor = 0.5f;
	}
	
	public void RightFastCallback() {
		horSpeedFactor = 1f;
	}
	
	public void UpCallback() {
		verSpeedFactor = 1f;
	}
	
	public void DownCallback() {
		verSpeedFactor = -1f;
	}
	
	/// <summary>
	/// Called on every GUI pass the fire button is held. The force rises to full over chargeTime.
	/// </summary>
	public void FireCallback() {
		forceScale = Mathf.Min(1f, forceScale + Time.deltaTime / chargeTime);
	}
	
	public void FireReleased() {
		fireScript.Fire(forceScale);
		forceScale = 0;
	}
	
	public float GetForceScale() {
		return forceScale;
	}
}
