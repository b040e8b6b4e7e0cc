/*
 * Spins the rigidbody about its local Y axis once at start.
 */
using UnityEngine;

public class animation_carrouselDemarrage : MonoBehaviour {
	void Start () {
		rigidbody.AddRelativeTorque(0.0f, 50.0f, 0.0f, ForceMode.Acceleration);
	}
}
