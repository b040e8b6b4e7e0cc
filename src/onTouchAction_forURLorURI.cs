using UnityEngine; 




/// <summary> 

/// OT action_for URL or URI. 

/// </summary> 

public class onTouchAction_forURLorURI : MonoBehaviour, IonTouchAction 

{ 

	public enum URL_URI_enum {URL,URI}; 

	public URL_URI_enum type; 

	public string URL = string.Empty; 

	/// <summary>
	/// Every subtype except application is prefixed with its scheme plus "//", but mailto, whose
	/// address follows "mailto:" directly; whether the device handles it depends on the platform.
	/// </summary>
	public enum URI_subTypes_enum { maps, tel, sms, mailto, music, videos, ibooks, application }; // sans particularités pour facebook 

	public URI_subTypes_enum URI_subType = URI_subTypes_enum.tel; 

	public string URI_complement = string.Empty; 



	void Start () 

	{ 

		// The touch raycast needs a collider; a BoxCollider is added when none exists.
		if (gameObject.GetComponent<Collider>() == null) 

			gameObject.AddComponent<BoxCollider>(); 

	} 



	public void actionToRun() 

	{ 

		// URL and URI are exclusive through type; an empty string on the chosen branch means the
		// touch does nothing.
		if (type == URL_URI_enum.URL && URL != string.Empty) 

		{ 

			Application.OpenURL(URL); 

		} 

		if (type == URL_URI_enum.URI && URI_complement != string.Empty) 

		{ 

			switch (URI_subType) 

			{ 

				case URI_subTypes_enum.maps: 

					Application.OpenURL ("maps://" + URI_complement); 

					break; 

				case URI_subTypes_enum.tel: 

					Application.OpenURL ("tel://" + URI_complement); 

					break; 

				case URI_subTypes_enum.sms: 

					Application.OpenURL ("sms://" + URI_complement); 

					break; 

				case URI_subTypes_enum.mailto: 

					Application.OpenURL ("mailto:" + URI_complement); 

					break; 

				case URI_subTypes_enum.music: 

					Application.OpenURL ("music://" + URI_complement); 

					break; 

				case URI_subTypes_enum.videos: 

					Application.OpenURL ("videos://" + URI_complement); 

					break; 

				case URI_subTypes_enum.ibooks:

					Application.OpenURL ("ibooks://" + URI_complement); 

					break; 

				case URI_subTypes_enum.application: 

					// The complement is opened as given, so it must carry its own scheme.
					Application.OpenURL (URI_complement); 

					break; 

				default: 

					break; 

			} 

		} 

	}	 

} 
