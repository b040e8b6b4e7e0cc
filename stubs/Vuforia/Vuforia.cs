// Plain stand-in of the Vuforia AR SDK (camera and image recognition): the host says which printed cards the camera sees.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
}

/// <summary>A printed card the SDK can recognise; the host sets its name and status.</summary>
public class TrackableBehaviour : MonoBehaviour
{
    public enum Status
    {
        UNKNOWN,
        UNDEFINED,
        NOT_FOUND,
        DETECTED,
        TRACKED,
        EXTENDED_TRACKED
    }

    public string TrackableName { get; set; }

    public Status CurrentStatus { get; set; }
}

public class TrackerManager
{
    static TrackerManager instance = new TrackerManager();
    StateManager stateManager = new StateManager();

    public static TrackerManager Instance
    {
        get { return instance; }
    }

    public StateManager GetStateManager()
    {
        return stateManager;
    }
}

public class StateManager
{
    /// <summary>The active trackables that are detected or tracked, in creation order.</summary>
    public IEnumerable<TrackableBehaviour> GetActiveTrackableBehaviours()
    {
        List<TrackableBehaviour> found = new List<TrackableBehaviour>();
        foreach (TrackableBehaviour trackable in Object.FindObjectsOfType(typeof(TrackableBehaviour)))
        {
            if (trackable.enabled && trackable.CurrentStatus >= TrackableBehaviour.Status.DETECTED)
            {
                found.Add(trackable);
            }
        }
        return found;
    }
}

public interface ITrackerEventHandler
{
    void OnInitialized();

    void OnTrackablesUpdated();
}

/// <summary>Calls OnInitialized on its handlers once it has started, and OnTrackablesUpdated every Update.</summary>
public class QCARBehaviour : MonoBehaviour
{
    readonly List<ITrackerEventHandler> registered = new List<ITrackerEventHandler>();
    bool initialized;

    /// <summary>The handlers registered now.</summary>
    public IList<ITrackerEventHandler> handlers
    {
        get { return registered.AsReadOnly(); }
    }

    public void RegisterTrackerEventHandler(ITrackerEventHandler handler)
    {
        registered.Add(handler);
        if (initialized)
        {
            handler.OnInitialized();
        }
    }

    public bool UnregisterTrackerEventHandler(ITrackerEventHandler handler)
    {
        return registered.Remove(handler);
    }

    void Start()
    {
        initialized = true;
        registered.ForEach(h => h.OnInitialized());
    }

    void Update()
    {
        registered.ForEach(h => h.OnTrackablesUpdated());
    }
}

/// <summary>The phone's camera: keeps the torch, focus mode and started state, and says true unless the host makes it refuse.</summary>
public class CameraDevice
{
    public enum FocusMode
    {
        FOCUS_MODE_NORMAL,
        FOCUS_MODE_TRIGGERAUTO,
        FOCUS_MODE_CONTINUOUSAUTO,
        FOCUS_MODE_INFINITY,
        FOCUS_MODE_MACRO
    }

    static CameraDevice instance = new CameraDevice();

    public static CameraDevice Instance
    {
        get { return instance; }
    }

    public bool refuses;
    public bool torch { get; private set; }
    public FocusMode focusMode { get; private set; }
    public bool started { get; private set; }

    public bool SetFlashTorchMode(bool on)
    {
        torch = refuses ? torch : on;
        return !refuses;
    }

    public bool SetFocusMode(FocusMode mode)
    {
        focusMode = refuses ? focusMode : mode;
        return !refuses;
    }

    public bool Start()
    {
        started = started || !refuses;
        return !refuses;
    }

    public bool Stop()
    {
        started = started && refuses;
        return !refuses;
    }
}

// The SDK's editor types that the IEditor* interfaces in src/ name; they hold nothing.
public interface IEditorTrackableBehaviour
{
}

public interface CylinderTarget
{
}

public interface Marker
{
}

public interface MultiTarget
{
}
