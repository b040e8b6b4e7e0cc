/*
 * Declares a component with no fields or callbacks.
 */
using UnityEngine;




public class onTouchAction_raycastall : MonoBehaviour {

	

}
