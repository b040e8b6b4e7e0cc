/*
 * Captures the screen from an on-screen GUI and opens the results. Two buttons capture at once
 * under a name built from the current date and time; the third runs ScreenshotEncode, which waits
 * for the end of the frame, picks a numbered name not yet present in persistentDataPath, captures,
 * waits until the file appears, then opens it. "Open folders" opens the last name from the
 * immediate buttons.
 */
using System;
using System.Collections;
using System.IO;

using UnityEngine;


/// <summary>
/// Screenshot.
/// </summary>
public class screenshot : MonoBehaviour
{
	private int screenshotID;
	// The name of the last capture of the two buttons below, which "Open folders" opens.
	private string screenshotFilename;
	#region Unity_CallBacks
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnGUI()
	{
		// Rebuilt on every OnGUI call; DateTime.ToString() follows the device culture, so '/' and
		// ':' are replaced to keep the name usable as a file name.
		string newScreenshotFilename = "screenshot_" + "testScreenshot_" + System.DateTime.Now.ToString().Replace("/","-").Replace(":","-") + ".png";
		if(GUI.Button(new Rect (500, 20, 250, 50), new GUIContent("Capture Image (thread)", "via une co-routine")))
			StartCoroutine(ScreenshotEncode());
		if(GUI.Button(new Rect (500, 100, 250, 50), new GUIContent("Capture Image (persistentDataPath)", "dans le dossier persistentDataPath")))
			Application.CaptureScreenshot(Application.persistentDataPath + "/" + (screenshotFilename = newScreenshotFilename) );
		// A relative name is saved in the current directory.
		if(GUI.Button(new Rect (500, 180, 250, 50), new GUIContent("Capture Image (direct)", "dossier de l'application")))
			Application.CaptureScreenshot(screenshotFilename = newScreenshotFilename );
		
		// Placed 70 pixels above the bottom edge, whatever the screen height.
		if(GUI.Button(new Rect (500, Screen.height - 70, 250, 50), "Open folders"))
		{
			// Reports both candidate paths to devtools before trying to open them.
			devtools.tracksVariable ("file://" + Application.persistentDataPath + "/" + screenshotFilename, 0, ObjectToTrack_POI_enum.textOnly); 
			devtools.tracksVariable ("file://" + Directory.GetCurrentDirectory() + "/" + screenshotFilename, 0, ObjectToTrack_POI_enum.textOnly); 
			Application.OpenURL ("file://" + Application.persistentDataPath + "/" + screenshotFilename); 
			Application.OpenURL ("file://" + Directory.GetCurrentDirectory() + "/" + screenshotFilename); 
		}
	}
	#endregion Unity_CallBacks
	
	IEnumerator ScreenshotEncode()
	{
		yield return new WaitForEndOfFrame();
		// This local hides the field, so coroutine captures never change what "Open folders"
		// opens.
		string screenshotFilename;
		
		// Example: if screenshot_..._ss0.png exists, screenshotID goes to 1, 2 and on until a free
		// name is found; the counter persists, so later names carry on from it.
		if (File.Exists (Application.persistentDataPath + "/" + "screenshot_" + System.DateTime.Now.ToString("dd-MM-yyyy_HH-mm-ss") + screenshotID + ".png"))
		{
			do
			{
				screenshotID ++;
				screenshotFilename = "screenshot_" + System.DateTime.Now.ToString("dd-MM-yyyy_HH-mm-ss") + screenshotID + ".png";
			}while (File.Exists (Application.persistentDataPath + "/" + screenshotFilename));
		}
		else
		{
			screenshotFilename = "screenshot_" + System.DateTime.Now.ToString("dd-MM-yyyy_HH-mm-ss") + screenshotID + ".png";
		}
		// The capture is written after the call returns, so the polling loop below must wait for
		// the file.
		Application.CaptureScreenshot(Application.persistentDataPath + "/" + screenshotFilename );
		// The capture is written later: the file is opened once it exists.
		while (!File.Exists (Application.persistentDataPath + "/" + screenshotFilename))
			yield return null;
		Application.OpenURL("file://" + Application.persistentDataPath + "/" + screenshotFilename);
		devtools.tracksVariable ("image saved \n", 0, ObjectToTrack_POI_enum.textOnly); 
		devtools.tracksVariable (Application.persistentDataPath, 0, ObjectToTrack_POI_enum.textOnly); 
		yield return 0; 
	}
}
