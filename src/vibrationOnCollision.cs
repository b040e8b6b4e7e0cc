/*
 * Vibrates the handheld device whenever this object's collider starts a collision.
 */
using UnityEngine;

public class vibrationOnCollision : MonoBehaviour {
	void OnCollisionEnter () {
		Handheld.Vibrate();
	}

}
