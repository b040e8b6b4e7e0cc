/*
 * Shows or hides one object based on the local rotation angle of another, and freezes chosen
 * rigidbodies while next_rotationInterface reports WIP. Each frame it first decides whether the
 * marker gate passes. It then sets isKinematic on objectWithRigidBody and on every listed object
 * that has a Rigidbody. Last, it hides objectToControlVisibility when no marker is tracked or the
 * gate fails, and otherwise compares the chosen Euler angle with the min/max band. Hiding either
 * deactivates the object or disables its MeshRenderer, according to visibilityType.
 */
using UnityEngine;
using System.Collections.Generic;

public class conditionalVisibility : MonoBehaviour {
	
	public enum axis_enum { x, y, z };
	public enum visibilityType_enum { enableObject, meshRenderer };
	
	public detectTheCurrentMarkerBeingTracked.markerTrackedList_niceName_enum markerToTrack;
	/// <summary>
	/// When false, any tracked marker is enough; when true, only markerToTrack lets the angle test
	/// run.
	/// </summary>
	public bool forceTrackingMarker = true;
	public axis_enum rotationAxis = axis_enum.z;
	/// <summary>
	/// Band limits in degrees, compared with localEulerAngles, which Unity reports in 0..360; by
	/// default the object hides strictly inside the band.
	/// </summary>
	public float axisMinBeforeInvisibility = 130;
	public float axisMaxBeforeInvisibility = 230;
	public GameObject objectToControlRotation = null;
	public GameObject objectToControlVisibility = null;
	public GameObject objectWithRigidBody = null;
	public List<GameObject> objectWithRigidBody_list = new List<GameObject>();
	/// <summary>
	/// Inverts the band, so the object hides strictly outside min..max instead.
	/// </summary>
	public bool oppositeRange = false;
	public visibilityType_enum visibilityType;
	private float rotationAxisValue;
	private bool allowToContinue = false;

	void Start() {
		
	}

	void Update() {
		if (forceTrackingMarker) {
			if (SingletonBehaviour<detectTheCurrentMarkerBeingTracked>.Instance.markerTracked == markerToTrack)
				allowToContinue = true;
			else
				allowToContinue = false;
		}
		else
			allowToContinue = true;
		
		
		
		// anti rotation cheat system
		if (objectWithRigidBody != null && objectWithRigidBody.GetComponent<Rigidbody>() != null) {
			// While a rotation is WIP the body is made kinematic so physics cannot move it; any
			// other status makes it dynamic again.
			if (next_rotationInterface.rotationStatus == next_rotationInterface.rotationStatus_enum.WIP) {
				objectWithRigidBody.rigidbody.isKinematic = true;
			}
			else
				objectWithRigidBody.rigidbody.isKinematic = false;
		}
		
		
		if (objectWithRigidBody_list.Count > 0) {
			if (next_rotationInterface.rotationStatus == next_rotationInterface.rotationStatus_enum.WIP) {
				foreach (GameObject element in objectWithRigidBody_list) {
					if (element.GetComponent<Rigidbody>() != null) {
						element.rigidbody.isKinematic = true;
					}
				}
			}
			else {
				foreach (GameObject element in objectWithRigidBody_list) {
					if (element.GetComponent<Rigidbody>() != null) {
						element.rigidbody.isKinematic = false;
					}
				}
			}
		}
		
		
		
		if (objectToControlRotation != null && objectToControlVisibility != null) {
		
			// Both conditions only hide; showing again needs a tracked, allowed marker and an
			// angle outside the hiding region.
			if (!SingletonBehaviour<detectTheCurrentMarkerBeingTracked>.Instance.atLeastOneMarkerTracked || !allowToContinue) {
				switch (visibilityType) {
					case visibilityType_enum.enableObject:
						objectToControlVisibility.SetActive(false);
						break;
						
					case visibilityType_enum.meshRenderer:
						// In meshRenderer mode an object without a MeshRenderer is left as it is.
						if (objectToControlVisibility.GetComponent<MeshRenderer>() != null)
							objectToControlVisibility.GetComponent<MeshRenderer>().enabled = false;
						break;
				}
			}
			else {
				switch(rotationAxis) {
					case axis_enum.x:
						rotationAxisValue = objectToControlRotation.transform.localEulerAngles.x;
						break;
					case axis_enum.y:
						rotationAxisValue = objectToControlRotation.transform.localEulerAngles.y;
						break;
					case axis_enum.z:
						rotationAxisValue = objectToControlRotation.transform.localEulerAngles.z;
						break;
				}
				
				if (oppositeRange) {
					// Example with 130..230: an angle of 90 or 300 hides, while 130, 180 or 230
					// shows.
					if (rotationAxisValue < axisMinBeforeInvisibility || rotationAxisValue > axisMaxBeforeInvisibility) {
						switch (visibilityType) {
							case visibilityType_enum.enableObject:
								objectToControlVisibility.SetActive(false);
								break;
								
							case visibilityType_enum.meshRenderer:
								if (objectToControlVisibility.GetComponent<MeshRenderer>() != null)
									objectToControlVisibility.GetComponent<MeshRenderer>().enabled = false;
								break;
						}
					}
					else {
						switch (visibilityType) {
							case visibilityType_enum.enableObject:
								objectToControlVisibility.SetActive(true);
								break;
								
							case visibilityType_enum.meshRenderer:
								if (objectToControlVisibility.GetComponent<MeshRenderer>() != null)
									objectToControlVisibility.GetComponent<MeshRenderer>().enabled = true;
								break;
						}
					}
				}
				else {
					// Example with 130..230: an angle of 180 hides, while 130, 230, 90 or 300
					// shows, as both bounds are exclusive.
					if (rotationAxisValue > axisMinBeforeInvisibility && rotationAxisValue < axisMaxBeforeInvisibility) {
						switch (visibilityType) {
							case visibilityType_enum.enableObject:
								objectToControlVisibility.SetActive(false);
								break;
								
							case visibilityType_enum.meshRenderer:
								if (objectToControlVisibility.GetComponent<MeshRenderer>() != null)
									objectToControlVisibility.GetComponent<MeshRenderer>().enabled = false;
								break;
						}
					}
					else {
						switch (visibilityType) {
							case visibilityType_enum.enableObject:
								objectToControlVisibility.SetActive(true);
								break;
							
							case visibilityType_enum.meshRenderer:
								if (objectToControlVisibility.GetComponent<MeshRenderer>() != null)
									objectToControlVisibility.GetComponent<MeshRenderer>().enabled = true;
								break;
						}
					}
				}
			}
		}
		else {
			// Logs on every frame while either object is missing, and no visibility change is made
			// then.
			Debug.LogWarning("parameters \"objectToControlRotation\" and/or \"objectToControlVisibility\" not given - object" + gameObject.name + ", script: " + name);
		}
	}
}
