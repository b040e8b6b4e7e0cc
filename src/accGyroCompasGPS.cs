using UnityEngine;
using System.Collections.Generic;

public class accGyroCompasGPS : MonoBehaviour {
	
	private double compassDeltaTime;
	public hardwareSensor_enum sensorType;
	List<int> devtoolsTrackersID = new List<int>();

	public enum hardwareSensor_enum {
		none,
		accelerometer,
		gyroscope,
		compass,
		GPS
	};
	
	void Start() {
		#if UNITY_EDITOR
		devtools.maxCharacterForAligment = 35;
		#endif
		compassDeltaTime = Input.compass.timestamp;
		
		#if UNITY_EDITOR
		devtools.tracksVariable("simulateMouseWithTouches", 0, ObjectToTrack_POI_enum.property, Input.simulateMouseWithTouches);
		devtools.tracksVariable("\n------------------------------------\n", 0, ObjectToTrack_POI_enum.textOnly);
		#endif
		for (int i = 0; i < 16; ++i)
			devtoolsTrackersID.Add(0);
		
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}


	
	void Update() {
		switch (sensorType) {
			
		case hardwareSensor_enum.none:
			break;
			
		case hardwareSensor_enum.accelerometer:
			accelerometerEvent();
			break;
			
		case hardwareSensor_enum.gyroscope:
			gyroscopeEvent();
			break;
			
		case hardwareSensor_enum.compass:
			magnetometerEvent();
			break;
			
		case hardwareSensor_enum.GPS:
			GPSEvent();
			break;
			
		default:
			break;
		}
	}
	
	
	void OnGUI() {
		if (GUI.Button(new Rect(Screen.width-200, 20, 180, 50), "accelerometer"))
			sensorType = hardwareSensor_enum.accelerometer;
		
		if (GUI.Button(new Rect(Screen.width-200, 90, 180, 50), "gyroscope"))
			sensorType = hardwareSensor_enum.gyroscope;
		
		if (GUI.Button(new Rect(Screen.width-200, 160, 180, 50), "compass"))
			sensorType = hardwareSensor_enum.compass;
		
		if (GUI.Button(new Rect(Screen.width-200, 230, 180, 50), "GPS"))
			sensorType = hardwareSensor_enum.GPS;
	}
	
	
	void OnApplicationQuit() {
		if (Input.location.status == LocationServiceStatus.Running) {
			Input.location.Stop();
		}
	}
	
	
	void accelerometerEvent() {
		if (SystemInfo.supportsAccelerometer) {
			int accelerationEvents = Input.accelerationEventCount;
			Vector3 acceleration = Vector3.zero;
			
			for (int n = 0; n < accelerationEvents; ++n) {
				AccelerationEvent accEvent = Input.GetAccelerationEvent(n);
				acceleration += accEvent.acceleration * accEvent.deltaTime;
			}
			
			#if UNITY_EDITOR
			devtoolsTrackersID[6] = devtools.tracksVariable("acceleration", devtoolsTrackersID[6], ObjectToTrack_POI_enum.property, acceleration);
			devtoolsTrackersID[7] = devtools.tracksVariable("\n------------------------------------\n", devtoolsTrackersID[7], ObjectToTrack_POI_enum.textOnly);
			#endif
		}
	}
	
	
	void gyroscopeEvent() {
		if (SystemInfo.supportsGyroscope) {
			#if UNITY_EDITOR
			devtoolsTrackersID[8] = devtools.tracksVariable("gyro available", devtoolsTrackersID[8], ObjectToTrack_POI_enum.property, SystemInfo.supportsGyroscope);
			devtoolsTrackersID[9] = devtools.tracksVariable("gyro enable", devtoolsTrackersID[9], ObjectToTrack_POI_enum.property, Input.gyro.enabled);
			#endif

			Input.gyro.enabled = true;

			if(Input.gyro.enabled) {
				#if UNITY_EDITOR
				devtoolsTrackersID[9] = devtools.tracksVariable("gyro enable", devtoolsTrackersID[9], ObjectToTrack_POI_enum.property, Input.gyro.enabled);
				#endif
			}

			#if UNITY_EDITOR
			devtoolsTrackersID[10] = devtools.tracksVariable("gyro attitude", devtoolsTrackersID[10], ObjectToTrack_POI_enum.property, Input.gyro.attitude);
			devtoolsTrackersID[11] = devtools.tracksVariable("gyro gravity", devtoolsTrackersID[11], ObjectToTrack_POI_enum.property, Input.gyro.gravity);
			devtoolsTrackersID[12] = devtools.tracksVariable("gyro updateInterval", devtoolsTrackersID[12], ObjectToTrack_POI_enum.property, Input.gyro.updateInterval);
			devtoolsTrackersID[13] = devtools.tracksVariable("gyro values", devtoolsTrackersID[13], ObjectToTrack_POI_enum.property, Input.gyro.rotationRate);
			devtoolsTrackersID[14] = devtools.tracksVariable("gyro accurate", devtoolsTrackersID[14], ObjectToTrack_POI_enum.property, Input.gyro.rotationRateUnbiased);
			devtoolsTrackersID[15] = devtools.tracksVariable("\n------------------------------------\n", devtoolsTrackersID[15], ObjectToTrack_POI_enum.textOnly);
			#endif
		}
		else {
			#if UNITY_EDITOR
			devtoolsTrackersID[8] = devtools.tracksVariable("gyro available", devtoolsTrackersID[8], ObjectToTrack_POI_enum.property, SystemInfo.supportsGyroscope);
			devtoolsTrackersID[9] = devtools.tracksVariable("\n------------------------------------\n", devtoolsTrackersID[9], ObjectToTrack_POI_enum.textOnly);
			#endif
		}
	}
	

	
	void magnetometerEvent() {
		Input.compass.enabled = true;
		if (Input.compass.timestamp - compassDeltaTime > 1) {
			compassDeltaTime = Input.compass.timestamp;
			#if UNITY_EDITOR
			devtoolsTrackersID[0] = devtools.tracksVariable("compas enabled ", devtoolsTrackersID[0], ObjectToTrack_POI_enum.property, Input.compass.enabled);
			devtoolsTrackersID[1] = devtools.tracksVariable("compas magneticHeading ", devtoolsTrackersID[1], ObjectToTrack_POI_enum.property, Input.compass.magneticHeading);
			devtoolsTrackersID[2] = devtools.tracksVariable("compas rawVector ", devtoolsTrackersID[2], ObjectToTrack_POI_enum.property, Input.compass.rawVector);
			devtoolsTrackersID[3] = devtools.tracksVariable("compas timestamp ", devtoolsTrackersID[3], ObjectToTrack_POI_enum.property, Input.compass.timestamp);
			devtoolsTrackersID[4] = devtools.tracksVariable("compas trueHeading ", devtoolsTrackersID[4], ObjectToTrack_POI_enum.property, Input.compass.trueHeading);
			devtoolsTrackersID[5] = devtools.tracksVariable("\n------------------------------------\n", devtoolsTrackersID[5], ObjectToTrack_POI_enum.textOnly);
			#endif
		}
	}
	
	
	void GPSEvent() {
		if (Input.location.status != LocationServiceStatus.Running)
			Input.location.Start(1f, 1f);
		#if UNITY_EDITOR
		devtoolsTrackersID[0] = devtools.tracksVariable("GPS initialization ", devtoolsTrackersID[0], ObjectToTrack_POI_enum.property, Input.location.status);
		devtoolsTrackersID[1] = devtools.tracksVariable("(Failed, Initializing, Running, Stopped)", devtoolsTrackersID[1], ObjectToTrack_POI_enum.textOnly);
		
		devtoolsTrackersID[2] = devtools.tracksVariable("GPS altitude", devtoolsTrackersID[2], ObjectToTrack_POI_enum.property, Input.location.lastData.altitude);
		devtoolsTrackersID[3] = devtools.tracksVariable("GPS latitude ", devtoolsTrackersID[3], ObjectToTrack_POI_enum.property, Input.location.lastData.latitude);
		devtoolsTrackersID[4] = devtools.tracksVariable("GPS longitude ", devtoolsTrackersID[4], ObjectToTrack_POI_enum.property, Input.location.lastData.longitude);
		devtoolsTrackersID[5] = devtools.tracksVariable("GPS timestamp ", devtoolsTrackersID[5], ObjectToTrack_POI_enum.property, Input.location.lastData.timestamp);
		devtoolsTrackersID[6] = devtools.tracksVariable("GPS verticalAccuracy ", devtoolsTrackersID[6], ObjectToTrack_POI_enum.property, Input.location.lastData.verticalAccuracy);
		devtoolsTrackersID[7] = devtools.tracksVariable("GPS horizontalAccuracy ", devtoolsTrackersID[7], ObjectToTrack_POI_enum.property, Input.location.lastData.horizontalAccuracy);
		devtoolsTrackersID[8] = devtools.tracksVariable("\n------------------------------------\n", devtoolsTrackersID[8], ObjectToTrack_POI_enum.textOnly);
		#endif
	}
	
}
