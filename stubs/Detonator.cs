// Stand-in for the Detonator explosion package: Explode() tells where the explosion happens. The
// effect itself is the renderer's, which is not rebuilt.
using UnityEngine;

public class Detonator : MonoBehaviour {
	public void Explode() {
		Host.Tell("explosion at " + transform.position);
	}
}
