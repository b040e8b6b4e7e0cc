/*
 * Keeps this object's renderer in step with a figure choice stored in static fields of
 * AndroidFlashFocusMenu_doubleClick: Start makes pereNoel1 the choice if none is set yet, and
 * shows the object; Update, while enable2ndSantaClaus is set and the named postcard target is
 * tracked, shows it only while pereNoel1 is the choice.
 */
using UnityEngine; 




public class activation_pereNoel1 : MonoBehaviour { 



	void Start () { 

		if (AndroidFlashFocusMenu_doubleClick.SantaClaus == AndroidFlashFocusMenu_doubleClick.PereNoelVisible_enum.none) 

			AndroidFlashFocusMenu_doubleClick.SantaClaus = AndroidFlashFocusMenu_doubleClick.PereNoelVisible_enum.pereNoel1; 

		gameObject.GetComponent<Renderer>().enabled = true; 

	} 

	 	 

	void Update () { 

		// With the flag off, the renderer keeps its last state.
		if (AndroidFlashFocusMenu_doubleClick.enable2ndSantaClaus) 

		{ 

			foreach(TrackableBehaviour bhvr in TrackerManager.Instance.GetStateManager().GetActiveTrackableBehaviours()) 

			{ 

				if(bhvr.TrackableName == "10x15_carte_postale_atelier_HD" && bhvr.CurrentStatus == TrackableBehaviour.Status.TRACKED) 

				{ 

					if (AndroidFlashFocusMenu_doubleClick.SantaClaus == AndroidFlashFocusMenu_doubleClick.PereNoelVisible_enum.pereNoel1) 

					{ 

						GetComponent<Renderer>().enabled = true;

					} 

					else 

					{ 

						GetComponent<Renderer>().enabled = false;

					}  

				}        

			} 

		} 

	} 

} 
