/*
 * Draws three on-screen buttons, each toggling one entry of objList between two states. Detached
 * from its parent, the entry's object stays where it is in the world; reattached, it follows the
 * parent stored in the entry. The first button also stops the camera and unregisters the tracker
 * event handler while its object is free, and restores both when the object is reattached. After
 * each toggle, the new state is written to the devtools overlay, reusing the line ID kept in
 * devtoolsTrackersID so the same line is updated.
 */
using UnityEngine;

public class frees : MonoBehaviour
{

    [System.Serializable]
    public class objectToFree_class
     {
        // real enity
        public GameObject obj;
        // parent
        public GameObject parent;
        
        // state bool
        public bool free;

    }


    /// <summary>
    /// Filled in the Inspector; the buttons index it directly, so it needs at least three entries
    /// for all three buttons to work.
    /// </summary>
    public System.Collections.Generic.List<objectToFree_class> objList = new System.Collections.Generic.List<objectToFree_class>();

    // devtools trackers instances
    System.Collections.Generic.List<int> devtoolsTrackersID = new System.Collections.Generic.List<int>();

	// Use this for initialization
	void Start ()
    {
		
	}
	

    void OnGUI()
    {

        if (GUI.Button(new Rect(250, Screen.height - 50, 100, 20), "Jaune"))
        {
            objList[0].free = !objList[0].free;

            // cam interraction to work with free mode button
            QCARBehaviour qcar = this.GetComponent<QCARBehaviour>();
            // Both components are looked up on this same GameObject; if either is missing, only
            // the camera device is stopped or started.
            TrackerEventHandler tracker = this.GetComponent<TrackerEventHandler>();

            if (objList[0].free == true)
            {
                // Setting parent to null keeps the world position, so the object freezes in place
                // instead of following the marker.
                objList[0].obj.transform.parent = null;
                // cam
                if (qcar && tracker)
                {
                    qcar.UnregisterTrackerEventHandler(tracker);
                }
                // cam: no tracking while free
                CameraDevice.Instance.Stop();
            }
            else
            {
                objList[0].obj.transform.parent = objList[0].parent.transform;

                // cam
                if (qcar && tracker)
                {
                    qcar.RegisterTrackerEventHandler(tracker);
                }
                // cam: tracking again
                CameraDevice.Instance.Start();
            }


            // used to keep status accross without calling method many times

            if (devtoolsTrackersID.Count < 1) devtoolsTrackersID.Add(0);


            // The report follows the actual parent, not the free flag. The first call passes 0, so
            // tracksVariable creates a line, and its returned ID is stored for later updates.
            if (objList[0].obj.transform.parent == null)
            {
                devtoolsTrackersID[0] = devtools.tracksVariable(objList[0].obj.name + " : 	fixed", devtoolsTrackersID[0]);
            }
            else
            {
                devtoolsTrackersID[0] = devtools.tracksVariable(objList[0].obj.name + " : 	AR controlled", devtoolsTrackersID[0]);
            }

        }

        if (GUI.Button(new Rect(350, Screen.height - 50, 100, 20), "Orange"))
        {
            objList[1].free = !objList[1].free;
 
            if (objList[1].free == true)
            {
                objList[1].obj.transform.parent = null;

              
            }
            else
            {
                objList[1].obj.transform.parent = objList[1].parent.transform;

               
            }

            // used to keep status accross without calling method many times
            
            while(devtoolsTrackersID.Count < 2) devtoolsTrackersID.Add(0);

            // The list is padded with 0 up to this button's index, so pressing a later button
            // first leaves earlier slots at 0 until their own button creates their line.
            if (objList[1].obj.transform.parent == null)
            {
                devtoolsTrackersID[1] = devtools.tracksVariable(objList[1].obj.name + " : 	fixed", devtoolsTrackersID[1]);
            }
            else
            {
                devtoolsTrackersID[1] = devtools.tracksVariable(objList[1].obj.name + " : 	AR controlled", devtoolsTrackersID[1]);
            }


        }


        if (GUI.Button(new Rect(450, Screen.height - 50, 100, 20), "Violet"))
        {
            objList[2].free = !objList[2].free;

            if (objList[2].free == true)
            {
                objList[2].obj.transform.parent = null;


            }
            else
            {
                objList[2].obj.transform.parent = objList[2].parent.transform;


            }

            // used to keep status accross without calling method many times

            while (devtoolsTrackersID.Count < 3) devtoolsTrackersID.Add(0);


            if (objList[2].obj.transform.parent == null)
            {
                devtoolsTrackersID[2] = devtools.tracksVariable(objList[2].obj.name + " : 	fixed", devtoolsTrackersID[2]);
            }
            else
            {
                devtoolsTrackersID[2] = devtools.tracksVariable(objList[2].obj.name + " : 	AR controlled", devtoolsTrackersID[2]);
            }

        }

    }
}
