/*
 * After a random delay under two seconds, bobs the object 15 units up and down forever.
 */
using UnityEngine;
using System.Collections;

public class animation_cheval : MonoBehaviour {

	void Start () {
		StartCoroutine(rotation());
	}
	
	private IEnumerator rotation() {
		yield return new WaitForSeconds(Random.Range(0, 2.0f));
		iTween.MoveBy(gameObject, iTween.Hash("y", 15f, "easeType", "easeInOutExpo", "loopType", "pingPong"));
	}
}
