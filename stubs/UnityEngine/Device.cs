// Plain stand-in of the phone the Unity engine runs on: mouse input, screen and sensors, whose readings the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum DeviceOrientation
    {
        Unknown,
        Portrait,
        PortraitUpsideDown,
        LandscapeLeft,
        LandscapeRight,
        FaceUp,
        FaceDown
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        LandscapeLeft = 3
    }

    public enum LocationServiceStatus
    {
        Stopped,
        Initializing,
        Running,
        Failed
    }

    public struct AccelerationEvent
    {
        public Vector3 acceleration;
        public float deltaTime;
    }

    public class Compass
    {
        public bool enabled;
        public float magneticHeading;
        public Vector3 rawVector;
        public double timestamp;
        public float trueHeading;
    }

    public class Gyroscope
    {
        public bool enabled;
        public Quaternion attitude = Quaternion.identity;
        public Vector3 gravity;
        public float updateInterval;
        public Vector3 rotationRate;
        public Vector3 rotationRateUnbiased;
    }

    public struct LocationInfo
    {
        public float altitude;
        public float latitude;
        public float longitude;
        public double timestamp;
        public float verticalAccuracy;
        public float horizontalAccuracy;
    }

    public class LocationService
    {
        public LocationServiceStatus status { get; private set; }
        public LocationInfo lastData;

        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters)
        {
            // Goes to Running at once and ignores both arguments, while Unity passes through
            // Initializing and may end in Failed.
            status = LocationServiceStatus.Running;
        }

        public void Stop()
        {
            status = LocationServiceStatus.Stopped;
        }
    }

    /// <summary>Mouse events from Player.MouseDown/MouseMove/MouseUp take effect at the next frame and last that frame.</summary>
    public static class Input
    {
        internal static List<KeyValuePair<int, Vector2>> pending = new List<KeyValuePair<int, Vector2>>();
        static bool down;
        static bool up;
        static Vector3 position;
        static Vector3 lastPosition;
        static Vector3 movement;

        public static DeviceOrientation deviceOrientation;
        public static bool simulateMouseWithTouches = true;
        public static AccelerationEvent[] accelerationEvents = new AccelerationEvent[0];
        public static Compass compass = new Compass();
        public static Gyroscope gyro = new Gyroscope();
        public static LocationService location = new LocationService();

        internal static void BeginFrame()
        {
            foreach (KeyValuePair<int, Vector2> e in pending)
            {
                position = e.Value;
                down |= e.Key == 0;
                up |= e.Key == 2;
            }
            pending.Clear();
            movement = position - lastPosition;
            lastPosition = position;
        }

        internal static void EndFrame()
        {
            down = false;
            up = false;
        }

        public static Vector3 mousePosition
        {
            get { return position; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 ever reports a press here; Unity also reports the right and middle
            // buttons.
            return button == 0 && down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && up;
        }

        /// <summary>"Mouse X" and "Mouse Y": the mouse movement since the last frame x 0.1.</summary>
        public static float GetAxis(string axisName)
        {
            // Any other axis name gives 0 here, whereas Unity throws for an axis not set up in its
            // input settings.
            return axisName == "Mouse X" ? movement.x * 0.1f : axisName == "Mouse Y" ? movement.y * 0.1f : 0;
        }

        public static float GetAxisRaw(string axisName)
        {
            return GetAxis(axisName);
        }

        public static int accelerationEventCount
        {
            get { return accelerationEvents.Length; }
        }

        public static AccelerationEvent GetAccelerationEvent(int index)
        {
            return accelerationEvents[index];
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are plain fields the host may change, while Unity's Screen.width and height are
        /// read-only and come from the device.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        public static ScreenOrientation orientation;
    }

    /// <summary>As on a PC, no sensor unless the host says so.</summary>
    public static class SystemInfo
    {
        public static bool supportsAccelerometer;
        public static bool supportsGyroscope;
    }

    public static class Handheld
    {
        /// <summary>No device to shake here: logged.</summary>
        public static void Vibrate()
        {
            Debug.Log("Vibrate");
        }
    }
}
