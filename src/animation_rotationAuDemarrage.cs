using UnityEngine;

public class animation_rotationAuDemarrage : MonoBehaviour {
	
	public float startPower = 50.0f;
	
	void Start () {
		// Zeroes any spin or drift picked up before start, so the start torque begins from rest.
		rigidbody.angularVelocity = Vector3.zero;				// pour caler la valeur de la vitesse actuelle
		rigidbody.velocity = Vector3.zero;					// au cas où il y a des petits chocs plus tôt

		rigidbody.AddRelativeTorque(0.0f, startPower, 0.0f, ForceMode.Acceleration);
	}
	
	
	void Update () {
	
	}
}
