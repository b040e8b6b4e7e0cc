using UnityEngine;
using System.Collections;

public class changeGravity_forSpecifiedMarker : MonoBehaviour {
	
	public detectTheCurrentMarkerBeingTracked.markerTrackedList_niceName_enum markerToTrack;
	public float accelerationFactor = 1.0f;
	public enum loadSceneOnlyWhen_enum { marker_detected, marker_not_detected };
	public loadSceneOnlyWhen_enum loadSceneOnlyWhen;
	private Vector3 gravity_old, gravity = new Vector3(0, 0, -9.81f);
	private detectTheCurrentMarkerBeingTracked requiredScript;
	
	private int nbAccelerationsDuringLastFrame;
	private Vector3 acceleration;
	private AccelerationEvent accEvent;
	private Transform physicalElement;
	private bool optimisationSake = true;
	
	private bool _lock_;
	
	private DeviceOrientation deviceorientation_old;
	
	void Start() {
		gravity_old = Physics.gravity;
		Physics.gravity = gravity;
		
		// Unknown, so that the orientation the device already has sets the gravity once tracked.
		deviceorientation_old = DeviceOrientation.Unknown;
		requiredScript = (detectTheCurrentMarkerBeingTracked)FindObjectOfType(typeof(detectTheCurrentMarkerBeingTracked));
		
		if (requiredScript == null) {
			Debug.LogWarning("You must add the component \"detectTheCurrentMarkerBeingTracked\" on any gameObject in your scene (one added automatically) _ error from changeGravity_forSpecifiedMarker");
			requiredScript = gameObject.AddComponent<detectTheCurrentMarkerBeingTracked>();
		}
	}

	
	
	void FixedUpdate() {
		if (requiredScript != null) {
			
			if (SingletonBehaviour<detectTheCurrentMarkerBeingTracked>.Instance.markerTracked == markerToTrack && loadSceneOnlyWhen == loadSceneOnlyWhen_enum.marker_detected) {
				#if UNITY_EDITOR
				devtools.tracksVariable("marker", 1, ObjectToTrack_POI_enum.property, "tracked");
				#endif
				optimisationSake = true;

				
				// vérification du sens de l'accéléromètre			
				if (deviceorientation_old != Input.deviceOrientation) {
					switch (Input.deviceOrientation) {
							
						case DeviceOrientation.PortraitUpsideDown :		// (2)
							gravity = new Vector3(0, 0, 9.8f);
							break;
							
						case DeviceOrientation.LandscapeLeft :			// (3)
							gravity = new Vector3(-9.8f, 0, 0);
							break;
							
						case DeviceOrientation.LandscapeRight :			// (4)
							gravity = new Vector3(9.8f, 0, 0);
							break;
							
						case DeviceOrientation.FaceUp :				//
							gravity = new Vector3(0, 0, -9.8f);
							break;
							
						case DeviceOrientation.FaceDown :			//
							gravity = new Vector3(0, 0, -9.8f);
							break;
							
						case DeviceOrientation.Portrait :			// (1)
						default:
							gravity = new Vector3(0, 0, -9.8f);
							break;
					}
					deviceorientation_old = Input.deviceOrientation;
				}
				
				Screen.orientation = ScreenOrientation.Portrait;
				Physics.gravity = gravity;
				
				for (int i = 0; i < transform.childCount; i++) {
					physicalElement = transform.GetChild(i).GetChild(0);
					physicalElement.rigidbody.isKinematic = false;
					physicalElement.rigidbody.useGravity = true;
				}
			}
			else {
				#if UNITY_EDITOR
				devtools.tracksVariable("marker", 1, ObjectToTrack_POI_enum.property, "untracked");
				#endif
				_lock_ = false;
				
				optimisationSake = false;
				
				Physics.gravity = gravity_old;
				
				for (int i = 0; i < transform.childCount; i++) {
					physicalElement = transform.GetChild(i).GetChild(0);
					physicalElement.rigidbody.useGravity = false;
					physicalElement.rigidbody.isKinematic = false;
					physicalElement.localPosition = Vector3.zero;
					physicalElement.localEulerAngles = Vector3.zero;
					physicalElement.rigidbody.isKinematic = true;
				}
			}
		}
	}
	
	
	
	private IEnumerator wait(float sec) {
		_lock_ = true;
		yield return new WaitForSeconds(sec);
		_lock_ = false;
	}
}
