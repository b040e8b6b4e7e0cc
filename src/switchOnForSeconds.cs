 /*
  * On a touch action, switches on a child with a fixed sparkle name under this object and under a
  * neighbour object, and a coroutine switches each off again after secondsToWait seconds. The
  * neighbour is the object whose name is this one's with a trailing underscore added or removed.
  * The child indices i and j persist between calls, so the search happens on the first call only
  * and later calls reuse what it found.
  */
 using UnityEngine;
 using System.Collections;
 
public class switchOnForSeconds : MonoBehaviour, IonTouchAction
{

    public float secondsToWait = 3.0f;


    int i;
    int j;

    bool searchOnce;
    bool childFound;
    Transform directChild;

    bool neighborChildFound;
    Transform neighborChild;
    string neighborName;
    GameObject neighbor;


	void Start () 
    {	
	}


	void Update () 
    {	
	}

   
  

    public  void actionToRun()
    {

        // After the first call, the loop runs only if a child was found, and GetChild(i) then
        // returns that same child straight away because i was stepped back; if nothing was found,
        // later calls never search again.
        while ((!searchOnce || childFound) && (transform.childCount > 0 && i < transform.childCount))
        {
            directChild = transform.GetChild(i++);

            if (directChild.name == "Sparkle Rising_Grande roue_nacelles blanches")
            {
                directChild.gameObject.SetActive(true);
                // Each touch starts a new timer: with 3 seconds and touches at 0 and 2, the first
                // timer switches the child off at 3 and the second does so again at 5.
                StartCoroutine(waitBeforeSwitchingOff(secondsToWait, directChild));
                i--;
                childFound = true;
                break;
            }
        }

        if (!childFound) { i = 0; }

        // FOR NEIGHBOR - we need to check gameobjects with a neighboring name (neighborName = "gameobjectname" + or - '_')
        // we also need the object to stay in the (1 > i_range_lower <= i_range_upper < childCount) with a while test

        neighborName = this.gameObject.name;

        // Example: an object named wheelA_ looks for wheelA, and one named wheelA looks for
        // wheelA_; GameObject.Find returns null when no active object has that name, which skips
        // the loop.
        if (neighborName.EndsWith("_"))
        {
            neighborName = neighborName.Substring(0, neighborName.Length - 1); // reduce lenght by 1;
            neighbor = GameObject.Find(neighborName);

            while ((!searchOnce || neighborChildFound) && (neighbor != null && neighbor.transform.childCount > 0 && j < neighbor.transform.childCount))
            {
                neighborChild = neighbor.transform.GetChild(j++);

                if (neighborChild.name == "Sparkle Rising_Grande roue_nacelles blanches")
                {
                    neighborChild.gameObject.SetActive(true);
                    StartCoroutine(waitBeforeSwitchingOff_(secondsToWait, neighborChild));
                    j--;
                    neighborChildFound = true;
                    break;
                }
            }

        }
        else
        {
            neighborName = neighborName + "_";
            neighbor = GameObject.Find(neighborName);

            while ((!searchOnce || neighborChildFound) && (neighbor != null && neighbor.transform.childCount > 0 && j < neighbor.transform.childCount))
            {
                neighborChild = neighbor.transform.GetChild(j++);

                if (neighborChild.name == "Sparkle Rising_Grande roue_nacelles blanches")
                {
                    neighborChild.gameObject.SetActive(true);
                    StartCoroutine(waitBeforeSwitchingOff_(secondsToWait, neighborChild));
                    j--;
                    neighborChildFound = true;
                    break;
                }
            }
        }

        if (!neighborChildFound)
        {
            j = 0;
        }

        searchOnce = true;

    }

    IEnumerator waitBeforeSwitchingOff(float seconds, Transform obj)
    {
        yield return new WaitForSeconds(seconds);
        obj.gameObject.SetActive(false);
    }

    IEnumerator waitBeforeSwitchingOff_(float seconds, Transform obj)
    {
        yield return new WaitForSeconds(seconds);
        obj.gameObject.SetActive(false);
    }
 
}
