/*
 * Registers itself with the QCARBehaviour on the same GameObject so the tracker calls its two
 * callbacks, both left empty.
 */
using UnityEngine;

public class TrackerEventHandler : MonoBehaviour,
                                   ITrackerEventHandler
{
    void Start()
    {
        // register this event handler at the qcar behaviour
        QCARBehaviour qcarBehaviour = GetComponent<QCARBehaviour>();
        
        // Without that component, registration is skipped silently.
        if (qcarBehaviour)
        {
            qcarBehaviour.RegisterTrackerEventHandler(this);
        }
    }
    
    public void OnInitialized()
    {

    }

    public void OnTrackablesUpdated()
    {

    }
}
