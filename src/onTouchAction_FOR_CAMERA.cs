using UnityEngine; 


using System.Collections.Generic; 



/// <summary>

/// Based on the UnityEngine class, tests if there is a colider that intersects a ray execute by the player touch. </summary>

public class onTouchAction_FOR_CAMERA : MonoBehaviour

{ 

	/// <summary>
	/// Set on every mouse-button release in Update and left public so other scripts can read
	/// the last touch ray.
	/// </summary>
	public static Ray ray; 

	/// <summary>
	/// Set and cleared within the same release, so outside Update it always reads false.
	/// </summary>
	public static bool hasChanged = false; 

	/** Must contain all object having a collider AND for which you want modifications : ask some result to their own script if they have one */

	public List<objectActionRelationship_class> objectActionRelation_list = new List<objectActionRelationship_class>(); 

	/// <summary>
	/// One entry per touchable object; a hit on a child is resolved by walking up to the nearest
	/// ancestor listed here.
	/// </summary>
	[System.Serializable] 

	public class objectActionRelationship_class

	{ 

 		public GameObject gameObject; 

		public thingToRun_enum thingToRun = thingToRun_enum.allActiveScripts; /** What you want to execute if theses scripts holds a given interface  */ 

		public string classToRun = string.Empty; /** put "className" or "namespace.className" if you are using a namespaces */ 

		public string commandToRun = string.Empty;  /** method you want to apply ---> not in use */ 

	} 

	public enum raycastDepthSearch_enum {raycastAll, onlyTheFirst}; 

	/// <summary>
	/// With onlyTheFirst, the loop stops after the first hit that resolves to a listed object;
	/// unlisted hits are skipped and do not stop it.
	/// </summary>
	public raycastDepthSearch_enum depthSearch; /** Stop the ray at the first object */ 

	private IonTouchAction emptyObject;  

	

	[System.Serializable] 

	public enum thingToRun_enum {allScripts, allActiveScripts, namesScript, command}; 

	private Vector3 old3DInputPos = new Vector3(); 

	private Vector3 touchScreenPos; 

	private RaycastHit[] raycasthit_a; 

	private GameObject objectTouched;	 

	private List<MonoBehaviour> listOfScripts = new List<MonoBehaviour>(); /** all scripts holdings by the gameObject in action */ 

	private bool objectTouched_depthSearch_onlyTheFirst; 

	void Awake() 

	{ 

		Resources.UnloadUnusedAssets(); 

		System.GC.Collect(); 

	} 

	/// <summary>
	/// Input.GetMouseButtonUp is polled per frame, so it is checked once per frame, in Update.
	/// </summary>
	void Update() 

	{ 

		if (Input.GetMouseButtonUp(0)) 

		{ 

			touchScreenPos = Input.mousePosition; 

			ray = Camera.main.ScreenPointToRay(touchScreenPos); 

			hasChanged = true; 

			if (hasChanged) 

			{ 

				hasChanged = false; 

				// RaycastAll returns hits in no guaranteed order: they are sorted nearest first, so
				// "first" is the nearest.
				raycasthit_a = Physics.RaycastAll(ray); 

				System.Array.Sort(raycasthit_a, (a, b) => a.distance.CompareTo(b.distance)); 

				//	raycast first then, trigger action if needed 

				foreach (RaycastHit hit in raycasthit_a) 

				{ 

					objectTouched = hit.collider.gameObject; 

					bool isInRelationObList = false; 

					// Overwritten by Find below, which returns null when nothing matches.
					objectActionRelationship_class OARelation = new objectActionRelationship_class(); 

					//		search for a gameObject that is modifyable : if not, considere its parent as objecttouched 

					while (!isInRelationObList && objectTouched != null) // for hierarchy behind 

					{ 

						// Matches by instance ID; an entry whose gameObject is unassigned throws
						// here on every touch.
						OARelation = objectActionRelation_list.Find(delegate (onTouchAction_FOR_CAMERA.objectActionRelationship_class o) { return o.gameObject.GetInstanceID() == objectTouched.GetInstanceID(); }); 

						if (OARelation != null) 

						{ 

							isInRelationObList = true; 

						} 

						else 

						{ 

							if (objectTouched.transform.parent != null) 

								objectTouched = objectTouched.transform.parent.gameObject; 

							else 

							{ 

							 	objectTouched = null; 

							} 

						} 

					} // while for hierarchy 

					if (!isInRelationObList) 

						continue; 

					if (depthSearch == raycastDepthSearch_enum.onlyTheFirst) 

					{ 

						objectTouched_depthSearch_onlyTheFirst = true; 

					} 

					// trigg possibilities 

					bool isInFriendClassList = false; 

					listOfScripts.Clear(); 

					if (OARelation.thingToRun == thingToRun_enum.allScripts || OARelation.thingToRun == thingToRun_enum.allActiveScripts || OARelation.thingToRun == thingToRun_enum.namesScript) 

					{ 

						// Only the configured object's own components are collected, not those of
						// the child that was actually hit.
						listOfScripts.AddRange(OARelation.gameObject.GetComponents<MonoBehaviour>()); 

					} 

					switch (OARelation.thingToRun) 

					{ 

						case thingToRun_enum.allScripts: 

							isInFriendClassList = true;		// here a bunch of real "MonoBehaviours" 

						 	break; 

						case thingToRun_enum.allActiveScripts: 

							isInFriendClassList = true; 

							// Disabled scripts are dropped only in this mode; allScripts runs them
							// too.
							listOfScripts = listOfScripts.FindAll(script => script.enabled); 

							break; 

						case thingToRun_enum.namesScript: 

							isInFriendClassList = true; 

							// System.Type.GetType needs the full name, including the namespace
							// when there is one; a name it cannot resolve gives null, so nothing
							// matches and nothing runs.
							if (OARelation.classToRun != string.Empty) 

								listOfScripts = listOfScripts.FindAll(s => s.GetType() == System.Type.GetType( OARelation.classToRun) ); 

							else 

								isInFriendClassList = false; 

							break; 

						// No scripts are collected in command mode, so nothing is invoked.
						case thingToRun_enum.command: 

							break; 

						default: 

							break; 

					} 

					if (isInFriendClassList) 

					{ 

						foreach (MonoBehaviour script in listOfScripts) 

						{ 

							// The interface is matched by its simple name as a string, so renaming
							// IonTouchAction silently disables every action.
							if (script.GetType().GetInterface( "IonTouchAction") != null) 

							{ 

								// GetMethod returns null when actionToRun is missing, so the .Name
								// access throws before the error branch can log.
								if (script.GetType().GetMethod("actionToRun").Name != null) 

									script.Invoke("actionToRun", 0); 

								else 

									Debug.LogError("Error: actionToRun() not implemented or not accessible in " + script.name + " - error from onTouchAction_FOR_CAMERA.cs"); 

							} 

						} 

						isInFriendClassList = false; 

					} 

					if (depthSearch == raycastDepthSearch_enum.onlyTheFirst) 

					{ 

						break; 

					} 

				} 

			}	// fin if(hasChanged) 

		} 

	} 

} 
