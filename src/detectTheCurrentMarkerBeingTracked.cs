/*
 * Reads the trackables Vuforia reports as active each frame and turns their trackable names into
 * values of a local enum, so other scripts can ask which marker is in view. Awake builds the
 * result list and caches the enum's values and their count. Update clears every result and then
 * refills them. With getMultiMarkerDetection false, only the first active trackable is read, into
 * markerTracked; with it true, every matching one is appended to markersTrackedList. The mapping
 * is by position: entry i of the name list stands for the enum value at position i, so both must
 * keep the same order and length.
 */
using UnityEngine;
using System.Collections.Generic;

public class detectTheCurrentMarkerBeingTracked : SingletonBehaviour<detectTheCurrentMarkerBeingTracked>
{
	/// <summary>
	/// Set as soon as any trackable is active this frame, even one whose name matches no entry; in
	/// that case markerTracked stays none.
	/// </summary>
	[HideInInspector]public bool atLeastOneMarkerTracked;
    
    [HideInInspector]public bool getMultiMarkerDetection;
    [HideInInspector]public markerTrackedList_niceName_enum markerTracked;


	[HideInInspector]public List<markerTrackedList_niceName_enum> markersTrackedList;


    public enum markerTrackedList_niceName_enum
	{
		none=0,

		affiche_rouge_120x176,
		affiche_rouge_320x240,
		affiche_rouge_cylindre,
		boutiques_de_noel,
		carrousel,
		chevalet,
		grande_roue,
		marche_de_noel,
		pere_noel,
	};

	// Vuforia trackable name for each entry of the enum, same order
	List<string> markerTrackedList_correspondingVuforiaNaming_as = new List<string>(){"none",																																								//	none 
																						"SoleilsHiver2013_affiche120x176",																																						// 	affiche_rouge_120x176
																						"SoleilsHiver2013_affiche320x240",																																						//	affiche_rouge_320x240
																						"none",   																																			// 	affiche_rouge_cylindre
																						 "10x15_carte_postale_commerces_HD",																																						// 	boutiques_de_noel
																						 "10x15_carte_postale_carrousel_HD",					 																                                                        //	carrousel
																						 "plan_120x176_chevalet_HD",																																								//	chevalet
																						 "10x15_carte_postale_grande_roue_HD",																																						// 	grande_roue
						                                                                                                                                     	 "10x15_carte_postale_marche_HD",																																						//	marche_de_noel
																						 "10x15_carte_postale_atelier_HD",																																						//	pere_noel
	 };


    private System.Type typeofEnum;
    private int i;
    private int numberOfEnumValues;
    private System.Array listOfEnumValues;
    

	void Awake()
	{
		base.Awake();

		markersTrackedList =  new List<markerTrackedList_niceName_enum>();
		
		// GetValues sorts by numeric value, and the values here run 0 to 9 with no gaps, so array
		// position i matches index i of the name list.
		listOfEnumValues = System.Enum.GetValues(typeof(markerTrackedList_niceName_enum));
        numberOfEnumValues = listOfEnumValues.GetLength(0);
        
        typeofEnum = typeof(markerTrackedList_niceName_enum);
	}
	
	
	void Update()
	{

        // default value
        atLeastOneMarkerTracked = false;
        markerTracked = markerTrackedList_niceName_enum.none;
        markersTrackedList.Clear();      
        
        foreach(var trackable in TrackerManager.Instance.GetStateManager().GetActiveTrackableBehaviours())
		{
			if(getMultiMarkerDetection == false) { atLeastOneMarkerTracked = true;

                // The first matching index wins, so a trackable named none maps to index 0.
                for (i=0; i<numberOfEnumValues;i++)
                    if(trackable.TrackableName == markerTrackedList_correspondingVuforiaNaming_as[i])
                    {
                        markerTracked = (markerTrackedList_niceName_enum)listOfEnumValues.GetValue(i);
                        break;
                    }

                                                  			// Leaves the foreach after the first active
                                                  			// trackable, whether or not its name matched, so any
                                                  			// other active trackables are ignored in this mode.
                                                  			break; }
			else { atLeastOneMarkerTracked = true;

                   for (i=0; i<numberOfEnumValues;i++)
                   			if(trackable.TrackableName == markerTrackedList_correspondingVuforiaNaming_as[i])
                   			{
                       			markersTrackedList.Add((markerTrackedList_niceName_enum)listOfEnumValues.GetValue(i));
                       			break;
               				} 		  } 		
			
			
		}

	}
}
