/*
 * Toggles each listed object between its own parent, where it follows the AR marker, and a shared
 * scene group named tempGroupForFixObjectsInSpace, where it stays where it is in the world. While
 * fixed, an object carries a suffixed name, and that name is how UnderARControl finds it again.
 * Each actionToRun restores the fixed objects, fixes those whose flag is false, then flips every
 * flag.
 */
using UnityEngine; 


using System.Collections.Generic; 



public class onTouchAction_fixObjectInSpace : MonoBehaviour, IonTouchAction 

{ 

	[System.Serializable] 

	public class objectToManage_class 

	{ 

		public GameObject objectToFix; 

		[HideInInspector] 

		public Transform placeInHierarchy; 

		[HideInInspector] 

		public int objectID; 

		[HideInInspector] 

		public string originalName; 

		public bool freeFromARMarker = true; 

	} 

	public List<objectToManage_class> listOfObjectsToFixeInSpace = new List<objectToManage_class>(); 

	/// <summary>
	/// Static, so every instance parents its fixed objects under the same group.
	/// </summary>
	[HideInInspector] 

	public static GameObject tempGroupForFixObjectsInSpace = null; 

	private List<int> devtoolsTrackersID = new List<int>(); 

	void Start() 

	{ 

		// Creates the group only if no active object already has that name.
		if (GameObject.Find("tempGroupForFixObjectsInSpace") == null) 

		{ 

			tempGroupForFixObjectsInSpace = new GameObject("tempGroupForFixObjectsInSpace"); 

		} 

	} 

	 

	public void actionToRun() 

	{ 

		// Makes sure index 0 exists before it is read and written below.
		if (devtoolsTrackersID.Count < 1) 

			devtoolsTrackersID.Add(0); 

		devtoolsTrackersID[0] = devtools.tracksVariable (Application.persistentDataPath, devtoolsTrackersID[0], ObjectToTrack_POI_enum.textOnly); 

		// Each helper walks the whole list once: UnderARControl restores the fixed objects (flag
		// true), fixInSpace fixes the others (flag false); then every flag flips.
		UnderARControl();	// AND unfreez 

		fixInSpace();	//fix 

		// Trace with a flag starting true: first touch, nothing is fixed and the flag becomes
		// false; second touch, the object is fixed and the flag returns to true; third touch, it
		// is restored; so fixing comes on every second touch.
		foreach (objectToManage_class objectToManage in listOfObjectsToFixeInSpace) 

		{ 

			objectToManage.freeFromARMarker = !objectToManage.freeFromARMarker; 

		} 

	} 

	 

	public void fixInSpace() 

	{ 

		foreach (objectToManage_class objectToManage in listOfObjectsToFixeInSpace) 

		{ 

			// Recreated here if the group was destroyed after Start.
			if (tempGroupForFixObjectsInSpace == null) 

			{ 

				tempGroupForFixObjectsInSpace = new GameObject("tempGroupForFixObjectsInSpace"); 

			} 

			if (objectToManage != null && !objectToManage.freeFromARMarker) 

			{ 

				// The object to fix keeps its world place under the group; its parent is saved for
				// UnderARControl.
				objectToManage.placeInHierarchy = objectToManage.objectToFix.transform.parent;

				objectToManage.objectToFix.transform.parent = tempGroupForFixObjectsInSpace.transform;

				objectToManage.originalName = objectToManage.objectToFix.name; 

				objectToManage.objectToFix.name = objectToManage.objectToFix.name + "_tempName_objFixedInSpace_" + objectToManage.objectID; 

			} 

		} 

	} 

	 

	private void UnderARControl() 

	{ 

		foreach (objectToManage_class objectToManage in listOfObjectsToFixeInSpace) 

		{ 

			// GameObject.Find only sees active objects, so an inactive fixed object is not
			// restored.
			if (GameObject.Find(objectToManage.originalName + "_tempName_objFixedInSpace_" + objectToManage.objectID) != null) 

			{ 

				objectToManage.objectToFix.transform.parent = objectToManage.placeInHierarchy; 

				objectToManage.objectToFix.name = objectToManage.originalName; 

			} 

				

		} 

	} 	 

} 
