/*
 * Turns a mouse drag that starts on this object into torque impulses about a target's local Y
 * axis. A press is found by raycast and its own frame is skipped. Each later held frame moves the
 * scene's "carrousel_slider" along local Z and derives torque from its position. When the target
 * is this object, it derives torque from that frame's horizontal mouse movement instead. Release
 * tweens the slider back to rest.
 */
using UnityEngine;

public class carrousel_sliderEffect : MonoBehaviour {
	
	public float targetSpeedRatio = 1.0f;
    public float sliderSpeedRatio = 1.0f;
	public GameObject target = null;
	public bool reverseAxis = false;
	/// <summary>
	/// Torque sign, reset each active frame from reverseAxis: false gives -1, true gives 1.
	/// </summary>
	private int negativeSens = 1;
	private float deltatime;
	private bool actionTriggered = false;
	/// <summary>
	/// Set only on the press frame; that frame then applies no torque and no new press is checked.
	/// </summary>
	private bool actionHasJustBegun = false;
	private Vector3 temp_vec;
	private float impulseForce;

	void Start() {
		
	}

	void Update() {
		if (Input.GetMouseButtonDown(0) && target != null && !actionHasJustBegun) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit raycastHit;
			
			// The ray reaches twice the camera's distance from the world origin; only a hit on
			// this object's own collider starts a drag.
			if( Physics.Raycast( ray, out raycastHit, Camera.main.transform.position.magnitude * 2.0f) ) {
				if (raycastHit.collider.gameObject.GetInstanceID() == gameObject.GetInstanceID()) {
					actionTriggered = true;
					actionHasJustBegun = true;
				}
			}
		}
		
		else if (target == null) {
			Debug.LogWarning("target parameter not specified - component: carrousel_sliderEffect, object: " + gameObject.name);
			actionTriggered = false;
		}
		
		else if (Input.GetMouseButtonUp(0)) {
			actionTriggered = false;
			// With a separate target, release eases the slider back to a fixed local position over
			// 2.5 seconds after a 0.1 second delay.
			if (target != gameObject)
				iTween.MoveTo(GameObject.Find("carrousel_slider"), iTween.Hash("position", new Vector3(0.07964759f, -0.05104715f, 0f), "islocal", true, "delay", 0.1f, "time", 2.5f, "easetype", iTween.EaseType.easeOutExpo));
		}


		if (actionTriggered) {
			if (actionHasJustBegun)
				actionHasJustBegun = false;
			
			else {
                if (target != gameObject) {
					// The slider's stored position, not this frame's movement, sets the torque, so
					// a held but still slider keeps pushing; at z 0.15 with both ratios 1 the
					// impulse is 150.
					temp_vec = transform.localPosition;
					temp_vec.z += Input.GetAxis("Mouse X") * sliderSpeedRatio;
					if (temp_vec.z < -0.3f)
						temp_vec.z = -0.3f;
					if (temp_vec.z > 0.3f)
						temp_vec.z = 0.3f;
					impulseForce = ConvertRange(temp_vec.z / sliderSpeedRatio * targetSpeedRatio, -0.3f, 0.3f, -300, 300);
				}
				else {
					// With the target as the slider itself, only this frame's mouse movement
					// counts, with no stored position; a faster one is clamped into the input
					// range, so it gives the full torque.
					temp_vec = Vector3.zero;
					temp_vec.z += Input.GetAxis("Mouse X") * sliderSpeedRatio;
					impulseForce = ConvertRange(Mathf.Clamp(temp_vec.z / sliderSpeedRatio * targetSpeedRatio, -1f, 1f), -1f, 1f, -300, 300);
				}
				
				if (target != gameObject)
					GameObject.Find("carrousel_slider").transform.localPosition = temp_vec;
				
				negativeSens = reverseAxis ? 1 : -1;
				target.rigidbody.AddRelativeTorque(0, negativeSens * impulseForce, 0.0f, ForceMode.Impulse);
			}
		}
	}
	
	/// <summary>
	/// Maps number linearly between ranges by shifting each to start at 0 and scaling by their span
	/// ratio. Number comes back unchanged if it lies outside the old range, if a range is reversed,
	/// or if a maximum is 0. For 0.15 from -0.3..0.3 to -300..300, the shifted 0.45 is multiplied
	/// by 1000 and 300 is subtracted, giving 150.
	/// </summary>
	public float ConvertRange(float number, float oldRangeMin, float oldRangeMax, float newRangeMin, float newRangeMax) {
		
		float initialNewRangeMin = newRangeMin;
		if (number < oldRangeMin || number > oldRangeMax)
			return number;  
		if (oldRangeMax < oldRangeMin || newRangeMax < newRangeMin)
			return number;
		if (oldRangeMax == 0 || newRangeMax == 0)
			return number;
		
		float offsetOldRange = 0.0f;
		float offsetNewRange = 0.0f;
		float offsetNumber = 0.0f;
		
		if (oldRangeMax <= 0) {
			offsetNumber = number - oldRangeMin;
			offsetOldRange = oldRangeMin - oldRangeMax;
			
			oldRangeMin = Mathf.Abs(oldRangeMin);
			oldRangeMax = oldRangeMin + offsetOldRange;
			number = oldRangeMin + offsetNumber;
		}
		
		// Shifts a range that starts at or straddles zero to start at 0; for -0.3..0.3 and 0.15,
		// number becomes 0.45 and the span 0.6.
		if (oldRangeMin <= 0 && oldRangeMax > 0) {
			number = number - oldRangeMin;
			offsetOldRange = Mathf.Abs(oldRangeMin);
			
			oldRangeMax = oldRangeMax + offsetOldRange;
			oldRangeMin = 0;
			offsetOldRange = oldRangeMax - oldRangeMin;
			
			number = oldRangeMin + number;
		}
		
		// A range above zero, or one below it turned positive above, is shifted to start at 0.
		if (oldRangeMin > 0) {
			number = number - oldRangeMin;
			offsetOldRange = Mathf.Abs(oldRangeMin - oldRangeMax);
		}

		if (newRangeMax <= 0) {
			offsetNewRange = newRangeMin - newRangeMax;
			
			newRangeMin = Mathf.Abs(newRangeMin);
			newRangeMax = newRangeMin + offsetNewRange;
		}
		
		if (newRangeMin <= 0 && newRangeMax > 0) {
			newRangeMax = newRangeMax + Mathf.Abs(newRangeMin);
			newRangeMin = 0;
			offsetNewRange = newRangeMax - newRangeMin;
		}
		
		if (newRangeMin > 0)
			offsetNewRange = Mathf.Abs(newRangeMin - newRangeMax);
		
		float ratio = offsetNewRange / offsetOldRange;
		float step1 = number * ratio;
		// Adding the original new minimum back shifts the result into the new range.
		float step2 = step1 + initialNewRangeMin;
		
		return (step2);
	}
}
