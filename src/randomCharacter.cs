/*
 * Runs a timed catch game while the marche_de_noel marker is tracked. Update starts a 30-second
 * countDown and, whenever no wave is running, spawns a random number of characterToInstanciate
 * copies under spots from four place lists, registering each copy's Cube child with
 * onTouchAction_FOR_CAMERA. runAnimations removes the wave after 3 seconds and clears the lock, so
 * the next Update spawns another wave. onTouchAction_character raises the static points on each
 * catch. When countDown completes, timeOut stops spawning and OnGUI shows a result screen that
 * keeps a best score in a text file.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Makes Unity add onTouchAction_FOR_CAMERA to the same object, so the GetComponent in Start finds
/// the list that each wave fills with touchable Cubes.
/// </summary>
[RequireComponent(typeof(onTouchAction_FOR_CAMERA))]

public class randomCharacter : MonoBehaviour {

        /// <summary>
        /// Static, so onTouchAction_character raises it directly on each catch; within this class
        /// only Rejouer sets it back to 0.
        /// </summary>
        public static int				points = 0;
        public				GUISkin		guiskin;
        public				GameObject	characterToInstanciate;

        public enum place_enum
        {
                none,
                inHouse,
                onTheRoof,
                throughTheWindow,
                underHouse
        }
        public enum section1_hyphen_enum
        {
                ___________Number_Of_Elements___________
        }
        public enum section2_hyphen_enum
        {
                ___________Max_to_display___________
        }
        public enum section3_hyphen_enum
        {
                ___________Exceptions___________
        }
        private place_enum characterPlace;

        public					List<GameObject> listObjects_inHouse		= new List<GameObject>();
        /// <summary>
        /// Count rolled for the current wave, from 0 to inHouse_max; the other random_*_max fields
        /// work the same way for their places.
        /// </summary>
        private					int random_inHouse_max						= 1;
        /// <summary>
        /// The most characters that appear here per wave: 3 gives 0 to 3.
        /// </summary>
        public					int inHouse_max								= 3;

        public					List<GameObject> listObjects_onTheRoof		= new List<GameObject>();
        private					int random_onTheRoof_max					= 1;
        public					int onTheRoof_max							= 3;

        public					List<GameObject> listObjects_throughTheWindow	= new List<GameObject>();
        private					int random_throughTheWindow_max					= 1;
        public					int throughTheWindow_max						= 1;

        public					List<GameObject> listObjects_underHouse		= new List<GameObject>();
        private					int random_underHouse_max					= 1;
        public					int underHouse_max							= 3;

        private					int random;
        private					int i = 0;

        /// <summary>
        /// Characters actually spawned per place in the current wave; runAnimations sets all four
        /// back to 0.
        /// </summary>
        private					int numberSelected_inHouse;
        private					int numberSelected_onTheRoof;
        private					int numberSelected_throughTheWindow;
        private					int numberSelected_underHouse;

        /// <summary>
        /// True from the moment a wave spawns until runAnimations has removed it, which keeps
        /// Update from spawning a second wave on top.
        /// </summary>
        private					bool _lock_animation_ = false;
        /// <summary>
        /// True while countDown runs, so Update does not start another countdown every frame.
        /// </summary>
        private					bool _lock_timer_ = false;
        /// <summary>
        /// Set when a full countdown ends; it stops spawning and timer restarts and switches OnGUI
        /// to the result screen until Rejouer clears it.
        /// </summary>
        private					bool timeOut = false;

        /// <summary>
        /// Spots activated this wave; a spot picked twice is listed twice.
        /// </summary>
        private					List<GameObject> visibleObjects = new List<GameObject>();
        private					Texture2D backgroundPlaying;
        /// <summary>
        /// Seconds shown on screen; countDown lowers it once per second and Update sets it to 30
        /// before each new countdown.
        /// </summary>
        public static			int leftTime = 30;
        private					ParticleSystem partSyst;

        /// <summary>
        /// Value read from the score file at game end; writing a new record does not change it, so
        /// the result screen keeps comparing against the old best.
        /// </summary>
        private					int bestScore;
        /// <summary>
        /// Limits the score file read and write to once per finished game; Rejouer clears it.
        /// </summary>
        private					bool bestScoreAlreadySaved = false;
        /// <summary>
        /// Set once Scores RAZ has been pressed on this result screen; it swaps that button for a
        /// confirmation.
        /// </summary>
        private					bool scoreRAZ = false;
        /// <summary>
        /// Recomputed at the start of every Update and read by OnGUI and countDown, so losing the
        /// marker hides the GUI at once and ends the countdown at its next pass.
        /// </summary>
        private					bool marker_marcheDeNoel_Tracked = false;
        private					bool CoroutineCountDownHasToStop = false;

        /// <summary>
        /// While true, a running countdown exits without timing out and none is restarted; spawning
        /// is not affected.
        /// </summary>
        public static			bool stopCounting;
        private					onTouchAction_FOR_CAMERA.objectActionRelationship_class	newObj;
        private					onTouchAction_FOR_CAMERA requiredObject;
        private					GameObject newInstance;
        
        private					Texture2D guiskinButtonTexture;

void Start(){
	requiredObject = transform.GetComponent<onTouchAction_FOR_CAMERA>();
}

// Update is called once per frame
	void Update () {

        // Only the marche_de_noel marker drives this game; with any other marker, or none, Update
        // does nothing more and OnGUI draws nothing.
        marker_marcheDeNoel_Tracked = false;
		if(detectTheCurrentMarkerBeingTracked.Instance.markerTracked == detectTheCurrentMarkerBeingTracked.markerTrackedList_niceName_enum.marche_de_noel){
			marker_marcheDeNoel_Tracked = true;
		}

        if (marker_marcheDeNoel_Tracked == true)
        {
                //Reset the timer:
                if (_lock_timer_ == false && timeOut == false && stopCounting == false)
                {
                        // Each new countdown starts from 30 seconds, also after the marker was
                        // lost mid-game; timeOut must be false, so a finished game waits for
                        // Rejouer.
                        leftTime = 30;
                        StartCoroutine(countDown());
                }
        }

        if (marker_marcheDeNoel_Tracked == true)
        {

            // Waves keep spawning while stopCounting holds the timer, but not once a game has
            // timed out.
            if (timeOut == false)
            {
                if (_lock_animation_ == false)
                {
                	// A result of 0 means no character in that place this wave; the int
                	// Random.Range excludes its upper bound, hence the + 1.
                	random_inHouse_max = Random.Range(0,inHouse_max + 1);
		            random_onTheRoof_max = Random.Range(0, onTheRoof_max + 1);
		            random_throughTheWindow_max = Random.Range(0, throughTheWindow_max + 1);
		            random_underHouse_max = Random.Range(0, underHouse_max + 1);
		            
		            // Registrations from the previous wave are dropped before the new copies add
		            // theirs, so only the current wave's Cubes can be caught.
		            requiredObject.objectActionRelation_list.Clear();

		            // Each pass of the loop spawns with a 50% chance, so a roll of 2 yields 0, 1
		            // or 2 characters; numberSelected counts only what actually appeared.
		            i = 0;
		            while(i < random_inHouse_max)
		            {
		                if(numberSelected_inHouse < random_inHouse_max)
		                {
		                    if(Random.value > 0.5f)
		                    {
		                    	// Spots are drawn with repetition, so two copies can share one
		                    	// spot; the list needs at least one entry whenever inHouse_max is
		                    	// above 0.
		                    	random = Random.Range(0, listObjects_inHouse.Count);
								
		                        // The copy becomes a child of the spot with a zeroed local pose
		                        // and unit scale, so it sits exactly where the spot is placed.
		                        newInstance = (GameObject)Instantiate(characterToInstanciate);
		                        newInstance.transform.parent = listObjects_inHouse[random].transform;
		                        newInstance.transform.localPosition = Vector3.zero;
		                        newInstance.transform.localEulerAngles = Vector3.zero;
		                        newInstance.transform.localScale = Vector3.one;
		                        // runAnimations deactivated the spot at the end of the last wave,
		                        // so it is switched back on here.
		                        listObjects_inHouse[random].SetActive(true);
								
								//On re-active le personnage, des fois qu'on le désactive en l'attrapant:
								listObjects_inHouse[random].transform.GetChild(0).FindChild("bille_oeil_perso").GetComponent<MeshRenderer>().enabled = true;
								listObjects_inHouse[random].transform.GetChild(0).FindChild("chapeau_perso").GetComponent<MeshRenderer>().enabled = true;
								listObjects_inHouse[random].transform.GetChild(0).FindChild("corps_perso").GetComponent<MeshRenderer>().enabled = true;
								
								//On déactive les émetteurs de particules:
								partSyst = listObjects_inHouse[random].transform.GetChild(0).FindChild("corps_perso").FindChild("particules_clicPersonnage").GetComponent<ParticleSystem>();
								// Clear removes particles left from an earlier catch and Stop
								// keeps the emitter off until onTouchAction_character plays it
								// again.
								partSyst.Clear();
								partSyst.Stop();
								
								//On réactive l'enfant dans le cas où il y en a un:
								if(listObjects_inHouse[random].transform.GetChild(0).FindChild("child_perso") != null){
									listObjects_inHouse[random].transform.GetChild(0).FindChild("child_perso").gameObject.SetActive(true);
								}
		
				                // Recorded so runAnimations can hide the spot and remove the copy.
				                visibleObjects.Add(listObjects_inHouse[random]);
				                
				                // The copy's Cube child is what onTouchAction_FOR_CAMERA gets for
				                // touches, so each spawned character needs a child named Cube.
				                newObj = new onTouchAction_FOR_CAMERA.objectActionRelationship_class();
				                newObj.gameObject = newInstance.transform.FindChild("Cube").gameObject;
								requiredObject.objectActionRelation_list.Add(newObj);
								
				                numberSelected_inHouse++;
		                    }
		                }
		                i++;
		            }
		            // The three loops below repeat the inHouse steps with their own lists, rolled
		            // counts and counters.
		            i = 0;
		
		            //on the roof:
		            while (i < random_onTheRoof_max)
		            {
		                if (numberSelected_onTheRoof < random_onTheRoof_max)
		                {
		                        if(Random.value > 0.5f)
		                        {
		                        	random = Random.Range(0, listObjects_onTheRoof.Count);
									
		                            newInstance = (GameObject)Instantiate(characterToInstanciate);
		                            newInstance.transform.parent = listObjects_onTheRoof[random].transform;
		                            newInstance.transform.localPosition = Vector3.zero;
		                            newInstance.transform.localEulerAngles = Vector3.zero;
		                            newInstance.transform.localScale = Vector3.one;
		                            listObjects_onTheRoof[random].SetActive(true);
									
									//On re-active le personnage, des fois qu'on le désactive en l'attrapant:
									listObjects_onTheRoof[random].transform.GetChild(0).FindChild("bille_oeil_perso").GetComponent<MeshRenderer>().enabled = true;
									listObjects_onTheRoof[random].transform.GetChild(0).FindChild("chapeau_perso").GetComponent<MeshRenderer>().enabled = true;
									listObjects_onTheRoof[random].transform.GetChild(0).FindChild("corps_perso").GetComponent<MeshRenderer>().enabled = true;
									
									//On déactive les émetteurs de particules:
									partSyst = listObjects_onTheRoof[random].transform.GetChild(0).FindChild("corps_perso").FindChild("particules_clicPersonnage").GetComponent<ParticleSystem>();
									partSyst.Clear();
									partSyst.Stop();
									
									//On réactive l'enfant dans le cas où il y en a un:
									if(listObjects_onTheRoof[random].transform.GetChild(0).FindChild("child_perso") != null){
										listObjects_onTheRoof[random].transform.GetChild(0).FindChild("child_perso").gameObject.SetActive(true);
									}
						
					                visibleObjects.Add(listObjects_onTheRoof[random]);
					                
					                newObj = new onTouchAction_FOR_CAMERA.objectActionRelationship_class();
					                newObj.gameObject = newInstance.transform.FindChild("Cube").gameObject;
									requiredObject.objectActionRelation_list.Add(newObj);
									
					                numberSelected_onTheRoof++;
		                        }
		                }
		                i++;
		            }
		            i = 0;
		
		            //throughTheWindow:
		            while (i < random_throughTheWindow_max)
		            {
		                if (numberSelected_throughTheWindow < random_throughTheWindow_max)
		                {
		                        if(Random.value > 0.5f)
		                        {
		                        	random = Random.Range(0, listObjects_throughTheWindow.Count);
									
		                            newInstance = (GameObject)Instantiate(characterToInstanciate);
		                            newInstance.transform.parent = listObjects_throughTheWindow[random].transform;
		                            newInstance.transform.localPosition = Vector3.zero;
		                            newInstance.transform.localEulerAngles = Vector3.zero;
		                            newInstance.transform.localScale = Vector3.one;
		                            listObjects_throughTheWindow[random].SetActive(true);
									
									//On re-active le personnage, des fois qu'on le désactive en l'attrapant:
									listObjects_throughTheWindow[random].transform.GetChild(0).FindChild("bille_oeil_perso").GetComponent<MeshRenderer>().enabled = true;
									listObjects_throughTheWindow[random].transform.GetChild(0).FindChild("chapeau_perso").GetComponent<MeshRenderer>().enabled = true;
									listObjects_throughTheWindow[random].transform.GetChild(0).FindChild("corps_perso").GetComponent<MeshRenderer>().enabled = true;
									
									//On déactive les émetteurs de particules:
									partSyst = listObjects_throughTheWindow[random].transform.GetChild(0).FindChild("corps_perso").FindChild("particules_clicPersonnage").GetComponent<ParticleSystem>();
									partSyst.Clear();
									partSyst.Stop();
									
									//On réactive l'enfant dans le cas où il y en a un:
									if(listObjects_throughTheWindow[random].transform.GetChild(0).FindChild("child_perso") != null){
										listObjects_throughTheWindow[random].transform.GetChild(0).FindChild("child_perso").gameObject.SetActive(true);
									}
						
					                visibleObjects.Add(listObjects_throughTheWindow[random]);
					                
					                newObj = new onTouchAction_FOR_CAMERA.objectActionRelationship_class();
					                newObj.gameObject = newInstance.transform.FindChild("Cube").gameObject;
									requiredObject.objectActionRelation_list.Add(newObj);
									
					                numberSelected_throughTheWindow++;
		                        }
		                }
		                i++;
		            }
		            i = 0;
		
		            //under the house:
		            while (i < random_underHouse_max)
		            {
		                if (numberSelected_underHouse < random_underHouse_max)
		                {
		                        if(Random.value > 0.5f)
		                        {
		                        	random = Random.Range(0, listObjects_underHouse.Count);
									
		                            newInstance = (GameObject)Instantiate(characterToInstanciate);
		                            newInstance.transform.parent = listObjects_underHouse[random].transform;
		                            newInstance.transform.localPosition = Vector3.zero;
		                            newInstance.transform.localEulerAngles = Vector3.zero;
		                            newInstance.transform.localScale = Vector3.one;
		                            listObjects_underHouse[random].SetActive(true);
									
									//On re-active le personnage, des fois qu'on le désactive en l'attrapant:
									listObjects_underHouse[random].transform.GetChild(0).FindChild("bille_oeil_perso").GetComponent<MeshRenderer>().enabled = true;
									listObjects_underHouse[random].transform.GetChild(0).FindChild("chapeau_perso").GetComponent<MeshRenderer>().enabled = true;
									listObjects_underHouse[random].transform.GetChild(0).FindChild("corps_perso").GetComponent<MeshRenderer>().enabled = true;
									
									//On déactive les émetteurs de particules:
									partSyst = listObjects_underHouse[random].transform.GetChild(0).FindChild("corps_perso").FindChild("particules_clicPersonnage").GetComponent<ParticleSystem>();
									partSyst.Clear();
									partSyst.Stop();
									
									//On réactive l'enfant dans le cas où il y en a un:
									if(listObjects_underHouse[random].transform.GetChild(0).FindChild("child_perso") != null){
										listObjects_underHouse[random].transform.GetChild(0).FindChild("child_perso").gameObject.SetActive(true);
									}
						
					                visibleObjects.Add(listObjects_underHouse[random]);
					                
					                newObj = new onTouchAction_FOR_CAMERA.objectActionRelationship_class();
					                newObj.gameObject = newInstance.transform.FindChild("Cube").gameObject;
									requiredObject.objectActionRelation_list.Add(newObj);
					                
					                numberSelected_underHouse++;
		                        }
		                }
		                i++;
		            }
		                 
		            // The coroutine sets _lock_animation_ before its first yield, so already in
		            // this frame no further wave can start.
		            StartCoroutine("runAnimations");
                }
            }
        }
}

/// <summary>
/// Draws the top banner during play and the result screen once timeOut is set, both only while the
/// marker is tracked.
/// </summary>
void OnGUI(){
	if(marker_marcheDeNoel_Tracked == true){
		//background
		if(timeOut == false){
			//INTERFACE - Description label
	        backgroundPlaying = Resources.Load("UserInterface/interface_recto_top") as Texture2D;
	        // The banner spans the full width and a fifth of the height plus 20 pixels: on a
	        // 1080-pixel-high screen, 236 pixels.
	        GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height / 5 + 20),backgroundPlaying,ScaleMode.StretchToFill,true);

			// The shared skin's label colour is turned black for these labels and restored after
			// them.
			Color labelColorTemp = guiskin.label.normal.textColor;
			guiskin.label.normal.textColor = Color.black;
			
	        GUI.Label(new Rect(Screen.width / 2 - 150, 15, 400, 50), "Essayer d'attraper les personnages", guiskin.label);
	        
			GUI.Label(new Rect(Screen.width / 2 - 150, 55, 250, 50), "Points : " + points, guiskin.label);
	        GUI.Label(new Rect(Screen.width / 2 + (40), 55, 250, 50), "Temps restant : " + leftTime, guiskin.label);
	        
	        guiskin.label.normal.textColor = labelColorTemp;
	    }else{
	        try{
				//Create/read score file:
				if(bestScoreAlreadySaved == false){
					TextWriter tw = new StreamWriter(Application.persistentDataPath + "/SoleilDHiver2013_marcheDeNoel_bestPoints.txt", true);
					tw.Dispose();
					tw.Close();
					
					TextReader tr = new StreamReader(Application.persistentDataPath + "/SoleilDHiver2013_marcheDeNoel_bestPoints.txt");
					// An empty file gives null here, which passes the check below; Convert.ToInt16
					// turns null into 0, so any score above 0 becomes the first record.
					string tempString = tr.ReadLine();
					tr.Dispose();
					tr.Close();

					if(tempString != string.Empty){
						try{
							// Example: the file holds 12 and points is 15, so 15 is written while
							// bestScore stays 12, and the screen shows Nouveau record. Text that
							// is not a number or lies outside the Int16 range is skipped, with
							// bestScore unchanged and nothing written.
							bestScore = System.Convert.ToInt16(tempString);
							if(points > bestScore){
								tw = new StreamWriter(Application.persistentDataPath + "/SoleilDHiver2013_marcheDeNoel_bestPoints.txt", false);
								tw.Write(points);
								tw.Dispose();
								tw.Close();
							}
						}catch(System.FormatException){
							
						}catch(System.OverflowException){
							
						}
					}
					
					bestScoreAlreadySaved = true;
				}
	        }finally{
	            //INTERFACE - Complete label
	            Texture2D background = Resources.Load("UserInterface/black_texture_halfTransparent") as Texture2D;
	            GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),background,ScaleMode.StretchToFill,true, Screen.width / Screen.height);
	
	            Texture2D grid = Resources.Load("UserInterface/interface_recto_pereNoel_cadre_photo") as Texture2D;
	            GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),grid,ScaleMode.StretchToFill,true, Screen.width / Screen.height);

	            // The label alignment and the default skin's button background are saved here and
	            // restored at the end of the block, since both skins are shared by other GUI
	            // calls.
	            TextAnchor textAlignmentTemp = guiskin.label.alignment;
				
				guiskinButtonTexture = GUI.skin.button.normal.background;
				
				guiskin.label.alignment = TextAnchor.MiddleCenter;
				
				// A score above the file's old best shows the record line in bold and 4 points
				// larger, after which the style is put back.
				if(points > bestScore){
					FontStyle fontStyleTemp = guiskin.label.fontStyle;
					guiskin.label.fontStyle = FontStyle.Bold;
					guiskin.label.fontSize += 4;
		            GUI.Label(new Rect(Screen.width / 2 - 150, Screen.height / 7 - 20, 300, 100), "Nouveau record !", guiskin.label);
		            guiskin.label.fontStyle = fontStyleTemp;
					guiskin.label.fontSize -= 4;
				}else{
		            GUI.Label(new Rect(Screen.width / 2 - 150, Screen.height / 7 - 20, 300, 100), "Meilleurs score : " + bestScore, guiskin.label);
			    }

				Color labelColorTemp = GUI.skin.button.normal.textColor;
				guiskin.label.normal.textColor = Color.white;
	            GUI.Label(new Rect(Screen.width / 2 - 150, Screen.height / 2 - 140, 300, 100), "Vous avez fait :\n" + (points) + " points", guiskin.label);
	            // Next multiple of 10 above the score, by integer division: 23 gives 20 + 10 = 30,
	            // and 30 gives 40.
	            GUI.Label(new Rect(Screen.width / 2 - 150, Screen.height / 2 - 20, 300, 100), "Prochain palier :\n" + (((points / 10) * 10) + 10) + " points", guiskin.label);
	            
				guiskin.button.normal.textColor = Color.black;
				
				
				//Set personnalized style for buttons:
				GUI.skin.button.normal.textColor = Color.black;
				Texture2D button_texture = Resources.Load("soleils d'hiver/tex/interface_button") as Texture2D;
				GUI.skin.button.normal.background = button_texture;
				
	            // Rejouer clears timeOut and the score; the next Update with the marker tracked
	            // restarts the countdown at 30 and resumes waves, and the cleared
	            // bestScoreAlreadySaved makes the next game end read the file again.
	            if(GUI.Button(new Rect((Screen.width) / 3 - 130, Screen.height - 200, 256, 64), "Rejouer", GUI.skin.button) == true){
	                timeOut = false;
	                points = 0;
	                if (points > bestScore){
						bestScore = points;
					}
					bestScoreAlreadySaved = false;
					scoreRAZ = false;
	            }
				
				if(scoreRAZ == false){
					// Overwrites the file with 0 so the next finished game compares against 0; the
					// best score shown now is not changed.
					if(GUI.Button(new Rect((Screen.width / 3 * 2) - 90, Screen.height - 200, 256, 64), "Scores RAZ", GUI.skin.button) == true){
						scoreRAZ = true;
						TextWriter tw = new StreamWriter(Application.persistentDataPath + "/SoleilDHiver2013_marcheDeNoel_bestPoints.txt", false);
						tw.Write(0);
        				tw.Dispose();
						tw.Close();
					}
				}else{
					// After a reset the button only shows a confirmation; its click is ignored.
					GUI.Button(new Rect((Screen.width / 3 * 2) - 90, Screen.height - 200, 256, 64), "Scores RAZ : OK", GUI.skin.button);
				}
				
	            GUI.skin.button.normal.textColor = labelColorTemp;
				guiskin.label.alignment = textAlignmentTemp;
				
				GUI.skin.button.normal.background = guiskinButtonTexture;
	        }
	    }
	}
}

/// <summary>
/// Holds a wave for 3 seconds, then deactivates every spot, destroys its copies and resets the
/// per-place counters; clearing _lock_animation_ last lets the next Update spawn the following
/// wave.
/// </summary>
IEnumerator runAnimations(){
		_lock_animation_ = true;
		yield return new WaitForSeconds(3);
		foreach(GameObject go in visibleObjects){
			go.SetActive(false);
			
			// When the spot's first child is child_perso, the spawned instance is taken to be at
			// index 1, otherwise at index 0. It leaves the spot at once, so that a spot listed
			// twice in the wave gives its second instance next.
			if(go.transform.GetChild(0).name == "child_perso"){
				Destroy(go.transform.GetChild(1).gameObject);
				go.transform.GetChild(1).parent = null;
			}else{
				Destroy(go.transform.GetChild(0).gameObject);
				go.transform.GetChild(0).parent = null;
			}
		}

		visibleObjects.Clear();
		numberSelected_inHouse = 0;
		numberSelected_throughTheWindow = 0;
		numberSelected_onTheRoof = 0;
		numberSelected_underHouse = 0;
		_lock_animation_ = false;
}   

/// <summary>
/// Lowers leftTime once per second, for as many passes as leftTime held at the start. Losing the
/// marker or stopCounting ends it early without timeOut, so a later Update restarts from 30; the
/// check comes before each wait, so a loss during a wait still costs one more second.
/// </summary>
IEnumerator countDown(){
	_lock_timer_ = true;
	CoroutineCountDownHasToStop = false;
	int temp_i = leftTime;
	while(temp_i > 0){
		if(marker_marcheDeNoel_Tracked == true && stopCounting == false){
			yield return new WaitForSeconds(1);
			leftTime -= 1;
		}else{
			timeOut = false;
			_lock_timer_ = false;
			CoroutineCountDownHasToStop = true;
			yield break;
		}
		temp_i--;
	}
	
	// Reached only after the full count; with _lock_timer_ cleared, Update still waits for Rejouer
	// to clear timeOut before restarting.
	timeOut = true;
	_lock_timer_ = false;
}

}
