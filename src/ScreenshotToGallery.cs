/*
 * Lets the user capture the screen from an on-screen camera button, then shows the saved picture
 * for a while before a confirmation message. OnGUI draws a frame texture over the screen while one
 * image target is tracked, and shows the button while no saved picture is displayed. Pressing the
 * button runs the manager's Save coroutine. When the manager raises its static
 * ScreenshotFinishedSaving event, PlaySound plays the shutter and StartScreenshotsLoading reads
 * the file back, setting isSavedScreenshotLoaded. OnGUI then draws a centered window holding the
 * picture and starts one timeout that hides it after 3 seconds and shows a text message for 3
 * more.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScreenshotToGallery : MonoBehaviour
{
	public ScreenshotManager screenshotManager = new ScreenshotManager ();
	public string defaultFolderName = "Soleils dHiver 2013";
	public string defaultFileName = "Soleils dHiver 2013";
	public GUISkin guiskin;

	public AudioClip soundForCameraShutter;
	Texture savedScreenshot;
	/// <summary>
	/// Set by LaunchScreenshotsLoading and cleared by the timeout; while true the camera button is
	/// hidden and the picture window is drawn.
	/// </summary>
	bool isSavedScreenshotLoaded;
	/// <summary>
	/// OnGUI runs several times per frame, so this guard lets only one timeout coroutine start for
	/// each display.
	/// </summary>
	bool isFirstCall = true;
	private bool informUser;
	GUIText guiText;
	/// <summary>
	/// top and left are recomputed in every OnGUI call to center the window, while width and height
	/// stay fixed from Start; a 1280x720 screen gives 960x540, left 160, top 90.
	/// </summary>
	float top;
	float left;
	float width;
	float height;
	Rect rectWinScreenshot;
	Rect rectWin_frame;
	GUI_actionButton button;

	Texture2D frameTexture; 
	
	void Start ()
	{
		// Without a clip, a blank one goes in the audio source, which PlaySound needs either way.
		if (soundForCameraShutter == null) {
			soundForCameraShutter = new AudioClip ();
		}
		AudioSource audioSource = gameObject.AddComponent<AudioSource> ();
		audioSource.clip = soundForCameraShutter;
		audioSource.playOnAwake = false;
		audioSource.volume = 10f;

		button = transform.GetComponent<GUI_actionButton> ();
		frameTexture = (Texture2D)Resources.Load ("UserInterface/interface_recto_pereNoel_cadre_photo");

		// Read once, so the window keeps this size if the screen size later changes.
		width = Screen.width * 0.75f;
		height = Screen.height * 0.75f;

		// Events subscription when a screenshot has been saved
		ScreenshotManager.ScreenshotFinishedSaving += PlaySound;
		ScreenshotManager.ScreenshotFinishedSaving += StartScreenshotsLoading;

		guiText = CreateGuiTextForMe();
	}

	// The events are static: a destroyed instance must leave them.
	void OnDestroy ()
	{
		ScreenshotManager.ScreenshotFinishedSaving -= PlaySound;
		ScreenshotManager.ScreenshotFinishedSaving -= StartScreenshotsLoading;
	}

	void OnGUI ()
	{
		if (guiskin == null)
			guiskin = GUI.skin;

		// The frame is drawn once for each active trackable with that name that is currently
		// TRACKED.
		foreach (TrackableBehaviour trackable in TrackerManager.Instance.GetStateManager().GetActiveTrackableBehaviours())
		{
			if(trackable.TrackableName.Equals("10x15_carte_postale_atelier_HD") 
				&& trackable.CurrentStatus == TrackableBehaviour.Status.TRACKED)
			{
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), frameTexture, ScaleMode.ScaleToFit, true, (float)Screen.width / Screen.height );
			}
		}

		// The button is 96 px square, its left edge 32 px left of the screen's middle and its
		// bottom 30 px above the screen's bottom; on a 720 px high screen its top is at y 594.
		if ((!isSavedScreenshotLoaded) && GUI.Button (new Rect (Screen.width / 2 - 32, 
		                                                        Screen.height - 30 - 96, 
		                                                        96, 
		                                                        96), 
		                                              new GUIContent((Texture2D)Resources.Load("UserInterface/icon_camera")), guiskin.button))
		{
			StartCoroutine (screenshotManager.Save (defaultFileName, defaultFolderName, true));
		}
		
		if (isSavedScreenshotLoaded) {
			if (savedScreenshot != null) {
				left = (Screen.width - width) / 2;
				top = (Screen.height - height) / 2;
				rectWinScreenshot = new Rect(left, top, width, height);
				// Window id 0 lays out its content through showLastScreenshot.
				rectWinScreenshot = GUILayout.Window (0, rectWinScreenshot, showLastScreenshot, "", guiskin.window);
			}
			
			// Resetting isFirstCall to true is left to the timeout, so the next capture gets its
			// own 3 s display.
			if (isFirstCall) {
				isFirstCall = false;
				StartCoroutine (TurnOffScreenshotDisplayAfterTimeOut (3f));
			}
		}
	}

	void PlaySound()
	{
		audio.Play();
	}

	void StartScreenshotsLoading ()
	{
		StartCoroutine (LaunchScreenshotsLoading ());
	}

	// The file loads in the background: its texture is read once the load is done.
	IEnumerator LaunchScreenshotsLoading ()
	{
		// The path comes from the manager, which is assumed to have set it before the event fired.
		WWW filePicture = new WWW ("file://" + screenshotManager.screenshotFilePath);
		yield return filePicture;
		savedScreenshot = filePicture.texture;
		filePicture.Dispose ();
		filePicture = null;
		
		// Set last, so OnGUI only sees the flag once the texture has been assigned.
		isSavedScreenshotLoaded = true;
	}

	IEnumerator TurnOffScreenshotDisplayAfterTimeOut (float sec)
	{
		yield return new WaitForSeconds (sec);
		// Clearing both flags brings the camera button back and arms the timeout for the next
		// capture.
		isSavedScreenshotLoaded = false;
		isFirstCall = true;

		StartCoroutine(DisplayEphemeralMessageAsGuiTextForSeconds("Capture d'écran sauvegardée dans votre galerie\nsous l'album \"" + screenshotManager.albumName + "\"", 3f));
	}

	void showLastScreenshot (int id)
	{
			GUILayout.BeginVertical ();
			GUILayout.FlexibleSpace ();
	
			GUILayout.BeginHorizontal ();
			GUILayout.FlexibleSpace ();
			// The box takes the window's full width and height, so the flexible spaces around it
			// only matter if the skin adds padding.
			GUILayout.Box(savedScreenshot, guiskin.box, new GUILayoutOption[]{GUILayout.Width(width), GUILayout.Height(height) });
			GUILayout.FlexibleSpace ();
			GUILayout.EndHorizontal ();
	
			GUILayout.FlexibleSpace ();
			GUILayout.EndVertical ();
	
			GUI.DragWindow ();
	}

	GUIText CreateGuiTextForMe()
	{
		GameObject guiTextObject = new GameObject("GUI Text", typeof(GUIText)); 
		
		// With the anchor set to MiddleCenter below, this places the text in the middle of the
		// screen.
		guiTextObject.transform.position = new Vector3(0.5f, 0.5f, 1f);
		guiTextObject.transform.parent = transform;
		
		GUIText newGuiText = guiTextObject.GetComponent<GUIText>();
		newGuiText.fontSize = 30;
		newGuiText.lineSpacing = 1f;
		newGuiText.tabSize = 30f;
		newGuiText.font = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
		newGuiText.fontStyle = FontStyle.Normal;
		newGuiText.anchor = TextAnchor.MiddleCenter;
		newGuiText.alignment = TextAlignment.Center;

		return newGuiText;
	}

	IEnumerator DisplayEphemeralMessageAsGuiTextForSeconds(string message, float duration)
	{
		// Each call overwrites whatever text another coroutine put there.
		guiText.text = message;
		
		yield return new WaitForSeconds(duration);
		
		guiText.text = string.Empty;
	}

	IEnumerator ephemeralMessageForLoading(string message, float countdown)
	{
		guiText.text = message;
		
		// Checks once per frame until the picture is loaded or the countdown runs out; at 60 fps a
		// countdown of 5 lasts about 300 frames.
		while (!isSavedScreenshotLoaded)
		{
			yield return null;
			
			countdown -= Time.deltaTime;
			
			if (countdown <= 0f)
			{
				guiText.text = string.Empty;
				StartCoroutine(DisplayEphemeralMessageAsGuiTextForSeconds("Échec du processus", 1f));
				break;
			}
		}

		guiText.text = string.Empty;
	}

	IEnumerator ephemeralMessageForSaving(string message, float countdown)
	{
		guiText.text = message;
		
		// Same frame-by-frame wait, but on the manager's photoSaved flag instead of the loading
		// flag.
		while (!screenshotManager.photoSaved)
		{
			yield return null;
			
			countdown -= Time.deltaTime;
			
			if (countdown <= 0f)
			{
				guiText.text = string.Empty;
				StartCoroutine(DisplayEphemeralMessageAsGuiTextForSeconds("Échec du processus", 1f));
				break;
			}
		}
		
		guiText.text = string.Empty;
	}
}
