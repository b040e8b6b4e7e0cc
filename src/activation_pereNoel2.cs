/*
 * Counterpart to activation_pereNoel1 for the second figure: Start also makes pereNoel1 the
 * default choice but hides this object, and Update shows it only while enable2ndSantaClaus is set,
 * the named postcard target is tracked, and pereNoel2 is the choice.
 */
using UnityEngine; 




public class activation_pereNoel2 : MonoBehaviour { 



	void Start () 

	{ 

		if (AndroidFlashFocusMenu_doubleClick.SantaClaus == AndroidFlashFocusMenu_doubleClick.PereNoelVisible_enum.none) 

			AndroidFlashFocusMenu_doubleClick.SantaClaus = AndroidFlashFocusMenu_doubleClick.PereNoelVisible_enum.pereNoel1; 

		gameObject.GetComponent<Renderer>().enabled = false; 

	} 

	 	 

	void Update () 

	{ 

		// Passes the flag's text to devtools on every frame.
		devtools.tracksVariable("val", 1, ObjectToTrack_POI_enum.property, AndroidFlashFocusMenu_doubleClick.enable2ndSantaClaus.ToString()); 

		if (AndroidFlashFocusMenu_doubleClick.enable2ndSantaClaus) 

		{ 

			foreach(TrackableBehaviour bhvr in TrackerManager.Instance.GetStateManager().GetActiveTrackableBehaviours()) 

			{ 

				if(bhvr.TrackableName == "10x15_carte_postale_atelier_HD" && bhvr.CurrentStatus == TrackableBehaviour.Status.TRACKED) 

				{ 

					if (AndroidFlashFocusMenu_doubleClick.SantaClaus == AndroidFlashFocusMenu_doubleClick.PereNoelVisible_enum.pereNoel2) 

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

		else 

		{ 

			// Unlike activation_pereNoel1, a cleared flag hides this object again.
			GetComponent<Renderer>().enabled = false; 

		} 

	} 

} 
