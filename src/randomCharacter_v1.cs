/*
 * Runs a timed round of catching characters while the marche_de_noel marker is tracked, as
 * reported each frame by the detectTheCurrentMarkerBeingTracked singleton. Start registers the
 * Cube child of every character in the four placement lists with the required
 * onTouchAction_FOR_CAMERA component. Update starts the countDown coroutine and, whenever
 * runAnimations has released its 3-second lock, shows a new random batch of characters per
 * placement. OnGUI draws the score banner during play; once countDown sets timeOut, it saves and
 * shows the best score from a text file and offers replay and reset buttons.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using Random = UnityEngine.Random;

/// <summary>
/// RequireComponent makes Unity add onTouchAction_FOR_CAMERA when this script is attached, so the
/// GetComponent call in Start finds it.
/// </summary>
[RequireComponent(typeof(onTouchAction_FOR_CAMERA))]
public class randomCharacter_v1 : MonoBehaviour
{
	public GUISkin guiskin;

	public enum section1_hyphen_enum{___________Number_Of_Elements___________}
	public List<GameObject> listObjects_inHouse = new List<GameObject>();
	public List<GameObject> listObjects_onTheRoof = new List<GameObject>();
	public List<GameObject> listObjects_throughTheWindow = new List<GameObject>();
	public List<GameObject> listObjects_underHouse = new List<GameObject>();
	public enum section2_hyphen_enum{___________Max_to_display___________}
	public int inHouse_max=3;
	public int onTheRoof_max=3;
	public int throughTheWindow_max=1;
	public int underHouse_max=3;
	public enum place_enum {none,inHouse,onTheRoof,throughTheWindow,underHouse};
	public enum section3_hyphen_enum{___________Exceptions___________}
	private int random;
	private place_enum characterPlace;
	private int i;
	private int random_inHouse_max = 1;
	private int random_onTheRoof_max = 1;
	private int random_throughTheWindow_max = 1;
	private int random_underHouse_max = 1;
	private int numberSelected_inHouse=0;
	private int numberSelected_onTheRoof=0;
	private int numberSelected_throughTheWindow=0;
	private int numberSelected_underHouse=0;
	private bool _lock_animation_;
	private bool _lock_timer_;
	/// <summary>
	/// points, leftTime and stopCounting are public statics, shared by every instance and reachable
	/// from other scripts. stopCounting both pauses a running countdown and blocks a new one.
	/// </summary>
	public static int points=0;
	public static int leftTime=60;
	private bool timeOut;
	public static bool stopCounting;
	private List<GameObject> visibleObjects = new List<GameObject>();

	private Texture2D backgroundPlaying;
	private ParticleSystem partSyst;
	private int bestScore;
	private bool bestScoreAlreadySaved=false;
	private bool scoreRAZ=false;
	private bool marker_marcheDeNoel_Tracked;
	/// <summary>
	/// Set when countDown exits early; Update then calls StopCoroutine before it starts a fresh
	/// countdown.
	/// </summary>
	private bool CoroutineCountDownHasToStop=false;

	private void Start ()
	{
		onTouchAction_FOR_CAMERA requiredObject= transform.GetComponent<onTouchAction_FOR_CAMERA>();
		onTouchAction_FOR_CAMERA.objectActionRelationship_class tempEntry;
		foreach(GameObject character in listObjects_inHouse)
		{
			tempEntry= new onTouchAction_FOR_CAMERA.objectActionRelationship_class();
			// FindChild returns null when a character has no child named Cube, and reading
			// .gameObject on null then throws, so every listed character needs that child.
			tempEntry.gameObject= character.transform.FindChild("Cube").gameObject;
			requiredObject.objectActionRelation_list.Add(tempEntry);
		}
		foreach(GameObject character in listObjects_onTheRoof)
		{
			tempEntry= new onTouchAction_FOR_CAMERA.objectActionRelationship_class();
			tempEntry.gameObject= character.transform.FindChild("Cube").gameObject;
			requiredObject.objectActionRelation_list.Add(tempEntry);
		}
		foreach(GameObject character in listObjects_throughTheWindow)
		{
			tempEntry= new onTouchAction_FOR_CAMERA.objectActionRelationship_class();
			tempEntry.gameObject= character.transform.FindChild("Cube").gameObject;
			requiredObject.objectActionRelation_list.Add(tempEntry);
		}
		foreach(GameObject character in listObjects_underHouse)
		{
			tempEntry= new onTouchAction_FOR_CAMERA.objectActionRelationship_class();
			tempEntry.gameObject= character.transform.FindChild("Cube").gameObject;
			requiredObject.objectActionRelation_list.Add(tempEntry);
		}
	}


	private void Update ()
	{
		// Recomputed every frame. countDown also reads this field between its one-second waits, so
		// losing the marker ends the running countdown.
		marker_marcheDeNoel_Tracked= false;
		if(SingletonBehaviour<detectTheCurrentMarkerBeingTracked>.Instance.markerTracked == detectTheCurrentMarkerBeingTracked.markerTrackedList_niceName_enum.marche_de_noel)
		{
			marker_marcheDeNoel_Tracked=true;
		}

		// _lock_timer_ keeps a second countdown from starting while one runs. When the marker is
		// lost and found again, this branch resets leftTime to 60, so the round restarts its time
		// while points keep their value.
		if(marker_marcheDeNoel_Tracked && !_lock_timer_ && !timeOut && !stopCounting)
		{
			leftTime=60;
			if(CoroutineCountDownHasToStop)
			{
				StopCoroutine("countDown");
			}
			StartCoroutine(countDown());
		}

		// runAnimations holds _lock_animation_ for 3 seconds, so a new batch appears only after
		// the previous one has been hidden. Spawning stops once timeOut is set.
		if(marker_marcheDeNoel_Tracked && !timeOut && !_lock_animation_)
		{
			// The integer Random.Range excludes its upper bound, hence the + 1. With inHouse_max = 3
			// the batch size is 0 to 3, and a max of 1 gives 0 or 1.
			random_inHouse_max=Random.Range(0,inHouse_max + 1);
			random_onTheRoof_max=Random.Range(0,onTheRoof_max + 1);
			random_throughTheWindow_max=Random.Range(0,throughTheWindow_max + 1);
			random_underHouse_max=Random.Range(0,underHouse_max + 1);

			// Each pass shows a character with probability one half, so the drawn size is only an
			// upper bound: with random_inHouse_max = 3, between 0 and 3 characters appear, about
			// 1.5 on average. The same index can be drawn twice, which adds that character to
			// visibleObjects twice.
			for(i=0;i<random_inHouse_max;i++)
			{
				if(numberSelected_inHouse<random_inHouse_max && Random.value>0.5f)
				{
					random= Random.Range(0,listObjects_inHouse.Count);
					listObjects_inHouse[random].SetActive(true);
					// The eye, hat and body renderers are switched on whatever state they were
					// left in. The particle system is cleared and stopped so no particles from an
					// earlier show remain.
					listObjects_inHouse[random].transform.FindChild("bille_oeil_perso").GetComponent<MeshRenderer>().enabled= true;
					listObjects_inHouse[random].transform.FindChild("chapeau_perso").GetComponent<MeshRenderer>().enabled= true;
					listObjects_inHouse[random].transform.FindChild("corps_perso").GetComponent<MeshRenderer>().enabled= true;
					partSyst= listObjects_inHouse[random].transform.FindChild("corps_perso").FindChild("particules_clicPersonnage").GetComponent<ParticleSystem>();
					partSyst.Clear();
					partSyst.Stop();
					// child_perso is optional and is activated only on characters that have it.
					if(listObjects_inHouse[random].transform.FindChild("child_perso") != null)
					{
						listObjects_inHouse[random].transform.FindChild("child_perso").gameObject.SetActive(true);
					}
					visibleObjects.Add(listObjects_inHouse[random]);
					numberSelected_inHouse++;
				}
			}
			for(i=0;i<random_onTheRoof_max;i++)
			{
				if(numberSelected_onTheRoof<random_onTheRoof_max && Random.value>0.5f)
				{
					random= Random.Range(0,listObjects_onTheRoof.Count);
					listObjects_onTheRoof [random].SetActive(true);
					listObjects_onTheRoof[random].transform.FindChild("bille_oeil_perso").GetComponent<MeshRenderer>().enabled= true;
					listObjects_onTheRoof[random].transform.FindChild("chapeau_perso").GetComponent<MeshRenderer>().enabled= true;
					listObjects_onTheRoof[random].transform.FindChild("corps_perso").GetComponent<MeshRenderer>().enabled= true;
					partSyst= listObjects_onTheRoof[random].transform.FindChild("corps_perso").FindChild("particules_clicPersonnage").GetComponent<ParticleSystem>();
					partSyst.Clear();
					partSyst.Stop();
					if(listObjects_onTheRoof[random].transform.FindChild("child_perso") != null)
					{
						listObjects_onTheRoof[random].transform.FindChild("child_perso").gameObject.SetActive(true);
					}
					visibleObjects.Add(listObjects_onTheRoof[random]);
					numberSelected_onTheRoof++;
				}
			}
			for(i=0;i<random_throughTheWindow_max;i++)
			{
				if(numberSelected_throughTheWindow<random_throughTheWindow_max && Random.value>0.5f)
				{
					random= Random.Range(0,listObjects_throughTheWindow.Count);
					listObjects_throughTheWindow [random].SetActive(true);
					listObjects_throughTheWindow[random].transform.FindChild("bille_oeil_perso").GetComponent<MeshRenderer>().enabled= true;
					listObjects_throughTheWindow[random].transform.FindChild("chapeau_perso").GetComponent<MeshRenderer>().enabled= true;
					listObjects_throughTheWindow[random].transform.FindChild("corps_perso").GetComponent<MeshRenderer>().enabled= true;
					partSyst= listObjects_throughTheWindow[random].transform.FindChild("corps_perso").FindChild("particules_clicPersonnage").GetComponent<ParticleSystem>();
					partSyst.Clear();
					partSyst.Stop();
					if(listObjects_throughTheWindow[random].transform.FindChild("child_perso") != null)
					{
						listObjects_throughTheWindow[random].transform.FindChild("child_perso").gameObject.SetActive(true);
					}
					visibleObjects.Add(listObjects_throughTheWindow[random]);
					numberSelected_throughTheWindow++;
				}
			}
			for(i=0;i<random_underHouse_max;i++)
			{
				if(numberSelected_underHouse<random_underHouse_max && Random.value>0.5f)
				{
					random= Random.Range(0,listObjects_underHouse.Count);
					listObjects_underHouse [random].SetActive(true);
					listObjects_underHouse[random].transform.FindChild("bille_oeil_perso").GetComponent<MeshRenderer>().enabled= true;
					listObjects_underHouse[random].transform.FindChild("chapeau_perso").GetComponent<MeshRenderer>().enabled= true;
					listObjects_underHouse[random].transform.FindChild("corps_perso").GetComponent<MeshRenderer>().enabled= true;
					partSyst= listObjects_underHouse[random].transform.FindChild("corps_perso").FindChild("particules_clicPersonnage").GetComponent<ParticleSystem>();
					partSyst.Clear();
					partSyst.Stop();
					if(listObjects_underHouse[random].transform.FindChild("child_perso") != null)
					{
						listObjects_underHouse[random].transform.FindChild("child_perso").gameObject.SetActive(true);
					}
					visibleObjects.Add(listObjects_underHouse[random]);
					numberSelected_underHouse++;
				}
			}
			StartCoroutine(runAnimations());
		}
	}


	private IEnumerator runAnimations()
	{
		_lock_animation_= true;
		// Every character in the batch stays visible for 3 seconds; then each one is deactivated
		// and the placement counters return to 0 for the next batch.
		yield return new WaitForSeconds(3f);
		foreach(GameObject go in visibleObjects)
		{
			go.SetActive(false);
		}
		visibleObjects.Clear();
		numberSelected_inHouse=0;
		numberSelected_throughTheWindow=0;
		numberSelected_onTheRoof=0;
		numberSelected_underHouse=0;
		_lock_animation_= false;
	}


	private IEnumerator countDown()
	{
		_lock_timer_=true;
		CoroutineCountDownHasToStop=false;
		// The number of one-second ticks is fixed from leftTime when the coroutine starts. With 60
		// the loop runs 60 ticks, whatever other code does to leftTime in the meantime.
		int temp_i = leftTime;
		while(temp_i > 0)
		{
			if(marker_marcheDeNoel_Tracked && !stopCounting)
			{
				yield return new WaitForSeconds(1f);
				leftTime--;
			}
			else
			{
				// Leaving early keeps timeOut false and frees the timer lock. Update then starts a
				// new countdown from 60 as soon as the marker is tracked again and stopCounting is
				// false.
				timeOut=false;
				_lock_timer_= false;
				CoroutineCountDownHasToStop=true;
				yield break;
			}
			temp_i--;
		}
		// Reaching zero ends the round: timeOut stops spawning in Update and switches OnGUI to the
		// result screen.
		timeOut=true;
		_lock_timer_= false;
	}


	private void OnGUI ()
	{
		if(marker_marcheDeNoel_Tracked)
		{
			if(!timeOut)
			{
				backgroundPlaying=(Texture2D)Resources.Load("UserInterface/interface_recto_top");
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height/5 +20),backgroundPlaying,ScaleMode.StretchToFill,true);
				// The shared skin's label colour is set to black for these labels and restored
				// afterwards, so other labels drawn with guiskin keep their colour.
				Color temp_color = guiskin.label.normal.textColor;
				guiskin.label.normal.textColor = Color.black;
				GUI.Label(new Rect(Screen.width/2-150,15,400,50),"Essayer d'attraper les personnages",guiskin.label);
				GUI.Label(new Rect(Screen.width/2-150,55,250,50),"Points : "+points.ToString(),guiskin.label);
				GUI.Label(new Rect(Screen.width/2+40,55,250,50),"Temps restant : "+leftTime.ToString(),guiskin.label);
				guiskin.label.normal.textColor = temp_color;
			}
			else
			{
				try
				{
					// bestScoreAlreadySaved limits the file work to the first OnGUI pass after the
					// time-out; the replay button clears it.
					if(bestScoreAlreadySaved == false)
					{
						// Opening in append mode and closing at once creates the file if it is
						// missing without changing its content, so the read below does not fail on
						// a first run.
						TextWriter writer= new StreamWriter(Application.persistentDataPath + "/SoleilDHiver2013_marcheDeNoel_bestPoints.txt",true);
						writer.Dispose();
						writer.Close();

						TextReader reader= new StreamReader(Application.persistentDataPath + "/SoleilDHiver2013_marcheDeNoel_bestPoints.txt");
						// On an empty file ReadLine returns null, which passes the check below,
						// and Convert.ToInt16 turns null into 0, so any positive score becomes the
						// first best.
						string tempString= reader.ReadLine();
						reader.Dispose();
						reader.Close();
						if(tempString != string.Empty)
						{
							try
							{
								// Text that is not a number, or lies outside the Int16 range
								// (above 32767), is caught below and leaves both bestScore and the
								// file unchanged.
								bestScore= Convert.ToInt16(tempString);
								if(points > bestScore)
								{
									// The file is overwritten with the new score, but bestScore
									// keeps the old value. points > bestScore therefore stays
									// true, and the new-record label is shown.
									writer= new StreamWriter(Application.persistentDataPath + "/SoleilDHiver2013_marcheDeNoel_bestPoints.txt",false);
									writer.Write(points);
									writer.Dispose();
									writer.Close();
								}
							}
							catch(FormatException)
							{}
							catch (OverflowException)
							{}
						}
						bestScoreAlreadySaved= true;
					}
				}
				finally
				{
					// The result screen is drawn in finally, so it still appears when the file
					// work throws. Exceptions other than the two caught above still leave OnGUI
					// after this drawing.
					Texture2D interface_background=(Texture2D)Resources.Load("UserInterface/black_texture_halfTransparent");
					Texture2D interface_background_foreground=(Texture2D)Resources.Load("UserInterface/interface_recto_pereNoel_cadre_photo");
					Texture2D interface_button=(Texture2D)Resources.Load("soleils d'hiver/tex/interface_button");
					GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),interface_background,ScaleMode.StretchToFill,true,Screen.width/Screen.height);
					GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),interface_background_foreground,ScaleMode.StretchToFill,true,Screen.width/Screen.height);
					TextAnchor temp_alignment= guiskin.label.alignment;
					guiskin.label.alignment= TextAnchor.MiddleCenter;
					if(points>bestScore)
					{
						// Style and size are changed on the shared skin and undone right after the
						// label.
						FontStyle temp_fontstyle= guiskin.label.fontStyle;
						guiskin.label.fontStyle= FontStyle.Bold;
						guiskin.label.fontSize += 4;
						GUI.Label(new Rect(Screen.width/2-150,Screen.height/7-20,300,100),"Nouveau record !",guiskin.label);
						guiskin.label.fontStyle= temp_fontstyle;
						guiskin.label.fontSize -= 4;
					}
					else
					{
						GUI.Label(new Rect(Screen.width/2-150,Screen.height/7-20,300,100),"Meilleurs score : "+bestScore.ToString(),guiskin.label);
					}
					Color temp_color= guiskin.label.normal.textColor; 
					guiskin.label.normal.textColor=Color.white;
					GUI.Label(new Rect(Screen.width/2-150,Screen.height/2-140,300,100),"Vous avez fait :\n"+points+" points",guiskin.label);
					// Rounds down to a multiple of 10 and adds 10: 37 points gives 40, and exactly
					// 40 gives 50.
					GUI.Label(new Rect(Screen.width/2-150,Screen.height/2-20,300,100),"Prochain palier :\n"+((points/10)*10+10)+" points",guiskin.label);
					guiskin.label.normal.textColor= Color.black;
					// Replay clears timeOut and points, so Update restarts the countdown at 60 on
					// a following frame while the marker is tracked. The next time-out reads and
					// saves the best score again.
					if(GUI.Button(new Rect(Screen.width/3-130,Screen.height-200,256,64),interface_button,guiskin.button))
					{
						timeOut=false;
						points=0;
						if(points>bestScore)
						{
							bestScore=points;
						}
						bestScoreAlreadySaved=false;
						scoreRAZ=false;
					}
					// Labels drawn over the image buttons serve as their captions.
					GUI.Label(new Rect(Screen.width/3-130,Screen.height-193,256,50),"J'y vais ...",guiskin.label);
					// Reset writes 0 to the file but leaves bestScore in memory unchanged, so the
					// best-score label keeps its old value until the next time-out reads the file.
					if(GUI.Button(new Rect(Screen.width/3*2-90,Screen.height-200,256,64),interface_button,guiskin.button))
					{
						scoreRAZ=true;
						TextWriter writer= new StreamWriter(Application.persistentDataPath + "/SoleilDHiver2013_marcheDeNoel_bestPoints.txt",false);
						writer.Write(0);
						writer.Dispose();
						writer.Close();
					}
					if(scoreRAZ)
					{
						GUI.Label(new Rect(Screen.width/3*2-90,Screen.height-193,256,50),"Scores RAZ : OK",guiskin.label);
					}
					else
					{
						GUI.Label(new Rect(Screen.width/3*2-90,Screen.height-193,256,50),"Scores RAZ",guiskin.label);
					}
					guiskin.label.normal.textColor= temp_color;
					guiskin.label.alignment= temp_alignment;
				}
			}

		}
	}




}
