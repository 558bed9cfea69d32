/*
 * Fires shells from the muzzle, with a recharge delay. Start finds the Muzzle, Cannon and
 * Controller objects. Fire succeeds only when IsReady allows it. It then plays the sound, spawns
 * and pushes a shell, stamps the time and notifies LevelLogic. While recharging it returns false.
 */
using UnityEngine;

public class FireScript : MonoBehaviour {
	public Transform shell = null;
	public AudioClip fireSound = null;
	public float rechargeTime = 2f;
    /// <summary>
    /// Far in the past, so the first shot is ready immediately.
    /// </summary>
    private float lastFireTime = -100;
	public float minimumForce = 6000;
	public float maximumForce = 21000;
	
	private Transform muzzleTransform;
	private GameObject cannon;
	private LevelLogic levelLogic;
	
	private Vector3 spawnPosition;
	private Vector3 spawnRotation;
	private Transform newShell;
	private Vector3 initialForce;
	
	// Use this for initialization
	private void Start () {
		muzzleTransform = GameObject.Find("Muzzle").transform;
		cannon = GameObject.Find("Cannon");
		levelLogic = GameObject.FindWithTag("Controller").GetComponent<LevelLogic>();
	}
	
	public float GetRechargeState() {
		float timePassed = Time.time - lastFireTime;
        // Recharge progress from 0 to 1; one second after a shot with rechargeTime 2 it gives 0.5.
        return timePassed > rechargeTime ? 1.0f : timePassed / rechargeTime;
	}
	
	public bool IsReady() {
		return Time.time >= (lastFireTime + rechargeTime);
	}
	
	public bool Fire(float forceScale) {
		if (IsReady()) {
			GetComponent<AudioSource>().PlayOneShot(fireSound, 4f);
			SpawnNewShell(forceScale);
			lastFireTime = Time.time;
            levelLogic.ShotMade();
			return true;
		}
		return false;
    }

    private void SpawnNewShell(float forceScale) {
        spawnPosition = muzzleTransform.position;
        spawnRotation = muzzleTransform.rotation.eulerAngles;
        // Dropping pitch keeps the shell upright, facing only the barrel's yaw.
        spawnRotation.x = 0;
        newShell = Instantiate(shell, spawnPosition, Quaternion.Euler(spawnRotation)) as Transform;
        // Linear between the limits: forceScale 0.5 gives 6000 + 15000 × 0.5 = 13500.
        float actualForce = this.minimumForce + (this.maximumForce - this.minimumForce)*forceScale;
        // The cannon-to-muzzle direction follows the barrel's current elevation.
        initialForce = (spawnPosition - cannon.transform.position).normalized * actualForce;
        newShell.GetComponent<Rigidbody>().AddForce(initialForce);
    }
}
