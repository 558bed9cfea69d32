/*
 * Handles a fired shell's lifetime and impacts. All shells share one cached LevelLogic. A hit on a
 * "Target" reports to it and explodes the shell. A hit on "Terrain" plays a sound, leaves dust and
 * maybe a crater, then removes the shell. Shells that fall below the ground plane are also
 * removed.
 */
using UnityEngine;

public class BallCollideScript : MonoBehaviour {
	public Transform dust;
	public Transform terrainCrater;
	public AudioClip terrainCollisionClip;
	
	/// <summary>
	/// Static, so one lookup serves every shell; Start searches only while it is still null.
	/// </summary>
	private static LevelLogic levelLogic;
	
	// Use this for initialization
	void Start () {
		if (levelLogic == null) {
			GameObject controller = GameObject.FindWithTag("Controller");
			if (controller) {
				levelLogic = controller.GetComponent<LevelLogic>();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.y < -0.2) {
			Destroy(this.gameObject);
		}
	}

	void OnCollisionEnter(Collision collision) {
		if (GetComponent<Renderer>().enabled) {
			Detonator detonator = GetComponent("Detonator") as Detonator;
			if (collision.gameObject.CompareTag("Target")) {
				if (levelLogic) {
					levelLogic.TargetDestroyed(collision.gameObject, this.gameObject);
				}
				detonator.Explode();
				// Hiding the renderer makes the enabled check above skip any later collisions, so
				// a target is reported once per shell.
				GetComponent<Renderer>().enabled = false;
			} else if (collision.gameObject.CompareTag("Terrain")) {
				if (terrainCollisionClip && levelLogic) {
					levelLogic.PlayDistantSound(terrainCollisionClip, transform);
				}
				if (dust) {
					Instantiate(dust, new Vector3(transform.position.x, 0.01f, transform.position.z), Quaternion.identity);
				}
				if (terrainCrater) {
					// Craters appear only within 35 units of the world origin.
					if (transform.position.magnitude < 35) {
						Instantiate(terrainCrater, new Vector3(transform.position.x, 0.01f, transform.position.z), Quaternion.identity);
					}
				}
				Destroy(this.gameObject);
			}
		}
	}
}
