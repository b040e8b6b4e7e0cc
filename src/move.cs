/*
 * Shows, for each listed object, whether it counts as fixed or AR controlled through a devtools
 * tracker, and gives three on-screen buttons that toggle the free flag of the first three list
 * entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class move : MonoBehaviour {

	[System.Serializable]
	public class objectToFree_class
	{
		public GameObject obj;
		public bool free;
	}

	public List<objectToFree_class> objList = new List<objectToFree_class>();
	private List<int> devtoolsTrackersID = new List<int>();

	void Start () {

	}

	void Update () {

		foreach (objectToFree_class ele in objList)
		{
			if(ele.obj != null)
			{
				// All objects share the single tracker slot at index 0; the id returned by
				// tracksVariable is stored there and passed into the next call.
				if(devtoolsTrackersID.Count == 0)
				{
					devtoolsTrackersID.Add(0);
				}
				// An object reads as fixed only when it is flagged free and has no parent
				// transform; otherwise it reads as AR controlled.
				if(ele.free && ele.obj.transform.parent == null)
				{
					devtoolsTrackersID[0]= devtools.tracksVariable(ele.obj.name+" : \tfixed",devtoolsTrackersID[0],ObjectToTrack_POI_enum.textOnly);
				}
				else
				{
					devtoolsTrackersID[0]= devtools.tracksVariable(ele.obj.name+" : \tAR controlled",devtoolsTrackersID[0],ObjectToTrack_POI_enum.textOnly);
				}
			}
		}
	}

	void OnGUI()
	{
		// The buttons index objList directly, so the list needs at least three entries.
		if(GUI.Button (new Rect (0, Screen.height - 50, 20, 20), "Jaune"))
		{
			objList[0].free= !objList[0].free;
		}

		if(GUI.Button (new Rect (50, Screen.height - 50, 20, 20), "Orange"))
		{
			objList[1].free= !objList[1].free;
		}

		if(GUI.Button (new Rect (100, Screen.height - 50, 20, 20), "Violet"))
		{
			objList[2].free= !objList[2].free;
		}
	}

}
