/*
 * Draws one texture button whose screen rectangle comes from setActionButtonPosition and whose
 * click runs the action picked by buttonAction. OnGUI holds one block per action. Each block
 * measures texture_largeDPIScreen, lets setActionButtonPosition write actionButtonPosition from
 * the horizontal and vertical modes, then draws with skin.button. The actions are quitting,
 * loading a scene by name, starting a process, invoking a method found by reflection, resetting a
 * rotation, opening a URL, toggling listed objects, or showing the texture as a plain label.
 * changeImageBasedonPreOrSuffix builds an alternate texture name by stripping or adding a prefix
 * and suffix, and loads it from the GUI resources folder.
 */
using UnityEngine;
using System.Diagnostics;
using System.Reflection;
using System;

public class GUI_actionButton : MonoBehaviour {

    /// <summary>
    /// Every value has its own block in OnGUI, and since buttonAction holds one value, exactly one
    /// of those independent if blocks is entered on each call.
    /// </summary>
    public enum buttonAction_enum { quit_application, launch_builtin_scene, launch_online_scene, append_builtin_scene, append_online_scene, run_external_application, run_internal_function, reset_object, switch_visibility, webplayer_URL_URI, do_nothing };
    public buttonAction_enum buttonAction;

    public enum externalApplicationPlatform_enum { PC_MAC, webPlayer, smartphone_tablet }
    public externalApplicationPlatform_enum runAppPlatform;

    public enum webplayerQuitEffect_enum { load_webpage, previous_page, next_page }
    /// <summary>
    /// Read only when buttonAction is webplayer_URL_URI; load_webpage opens URL_URI.
    /// </summary>
    public webplayerQuitEffect_enum webplayer_effect;

    public string buttonName = string.Empty;
    /// <summary>
    /// free_in_pixel reads freeVerticalPos as pixels, while free_in_pourcentage reads it as a
    /// percentage of the screen height; the margin variants sit 50 pixels in from their edge.
    /// </summary>
    public enum actionButtonVerticalPos_enum { free_in_pixel, free_in_pourcentage, top, center, bottom, top_margin50, bottom_margin50 };
    public actionButtonVerticalPos_enum verticalPosition = actionButtonVerticalPos_enum.top_margin50;
    public float freeVerticalPos = 100;
    /// <summary>
    /// When true, the free offset runs from the bottom screen edge to the button's bottom edge
    /// instead of from the top edge to its top edge.
    /// </summary>
    public bool freeVerticalPos_reverse = false;
    /// <summary>
    /// Same choices as the vertical modes, using freeHorizontalPos against the screen width.
    /// </summary>
    public enum actionButtonHorizontalPos_enum { free_in_pixel, free_in_pourcentage, left, center, right, left_margin50, right_margin50 };
    public actionButtonHorizontalPos_enum horizontalPosition = actionButtonHorizontalPos_enum.center;
    public float freeHorizontalPos = 100;
    /// <summary>
    /// When true, the free offset runs from the right screen edge to the button's right edge.
    /// </summary>
    public bool freeHorizontalPos_reverse = false;


    public Texture texture_smallDPIScreen; //iPhone and small, low DPI screen android
    public Texture texture_largeDPIScreen; //Ipad and large, high DPI screen android
    /// <summary>
    /// Rewritten by setActionButtonPosition in each OnGUI block just before drawing, so it matches
    /// the current screen size.
    /// </summary>
    private Rect actionButtonPosition;
    /// <summary>
    /// The scene actions draw their button only while this is non-empty; the builtin actions pass
    /// it to the level loaders as the scene name.
    /// </summary>
    public string SceneNameToLaunch_adress = string.Empty; //for "launch_buildIn_scene" and "load_online_scene"
    public string applicationName_adresse = string.Empty; //for PC and Mac
    /// <summary>
    /// Class name given to Type.GetType; the method named below is invoked on it with no target and
    /// no arguments.
    /// </summary>
    public string internalFunctionToRun_class = string.Empty; //internal function ONLY
    public string internalFunctionToRun_method = string.Empty; //internal function ONLY
    public GUISkin skin;
    public string URL_URI = "http://www.studio.example"; //WWW adresse for webplayer

    /// <summary>
    /// Read only by switch_visibility; each listed object's active state flips once per click.
    /// </summary>
    public System.Collections.Generic.List<GameObject> objectsList_ifNeeded;

    void OnStart()
    {
    }



    /// <summary>
    /// Unity can call OnGUI several times per frame, so the rectangle is recomputed each time, and
    /// GUI.Button returns true only on the event that completes a click.
    /// </summary>
    void OnGUI()
    {
        if (buttonAction == buttonAction_enum.quit_application)
        {
            int textureWidth = texture_largeDPIScreen.width;
            int textureHeight = texture_largeDPIScreen.height;

            setActionButtonPosition(textureWidth, textureHeight);

			if (GUI.Button(actionButtonPosition, new GUIContent(texture_largeDPIScreen), skin.button))
            {
                {
                    Application.Quit();
                }
            }
        }

        if (buttonAction == buttonAction_enum.append_builtin_scene || buttonAction == buttonAction_enum.append_online_scene || buttonAction == buttonAction_enum.launch_builtin_scene || buttonAction == buttonAction_enum.launch_online_scene) 
        {
            // While no scene name is set, nothing is drawn for the scene actions.
            if (SceneNameToLaunch_adress != string.Empty)
            {
                int textureWidth = texture_largeDPIScreen.width;
                int textureHeight = texture_largeDPIScreen.height;

                setActionButtonPosition(textureWidth, textureHeight);

				if (GUI.Button(actionButtonPosition, new GUIContent(texture_largeDPIScreen), skin.button))
                {
                    switch (buttonAction)
                    {
                        case buttonAction_enum.append_builtin_scene:
                            {
                                // Additive loading keeps the current scene's objects, while
                                // LoadLevel below replaces them.
                                Application.LoadLevelAdditive(SceneNameToLaunch_adress);
                                break;
                            }
                        case buttonAction_enum.append_online_scene:
                            {
                                break;
                            }
                        case buttonAction_enum.launch_builtin_scene:
                            {
                                Application.LoadLevel(SceneNameToLaunch_adress);
                                break;
                            }
                        case buttonAction_enum.launch_online_scene:
                            {
                                break;
                            }
                    } //end of switch
                } //end of 'if' if button pressed
            }
        } //end of display ActionButton for loading scene
        
        if (buttonAction == buttonAction_enum.reset_object) 
        {
            int textureWidth = texture_largeDPIScreen.width;
            int textureHeight = texture_largeDPIScreen.height;

            setActionButtonPosition(textureWidth, textureHeight);

			if (GUI.Button(actionButtonPosition, new GUIContent(texture_largeDPIScreen), skin.button))
            {
                //Reset rotation to initial value
                GameObject.Find("twistPivot").transform.localRotation=Quaternion.identity;
            }
        }
        
        if (buttonAction == buttonAction_enum.run_external_application) 
        {
            int textureWidth = texture_largeDPIScreen.width;
            int textureHeight = texture_largeDPIScreen.height;

            setActionButtonPosition(textureWidth, textureHeight);

			if (GUI.Button(actionButtonPosition, new GUIContent(texture_largeDPIScreen), skin.button))
            {
                // An empty name makes the click do nothing.
                if (applicationName_adresse != string.Empty) {
					// The process is started only when a file name is set; its handle is released
					// once it has started.
					using (Process process = new Process() { StartInfo = { FileName = applicationName_adresse } }) process.Start();
                }
            }
        }
        
        if (buttonAction == buttonAction_enum.run_internal_function)
        {
            int textureWidth = texture_largeDPIScreen.width;
            int textureHeight = texture_largeDPIScreen.height;

            setActionButtonPosition(textureWidth, textureHeight);

			if (GUI.Button(actionButtonPosition, new GUIContent(texture_largeDPIScreen), skin.button))
            {
                if (internalFunctionToRun_method != string.Empty)
                {
					try {
							Type classNameToInvokeMethod=null;
							if (internalFunctionToRun_class != null)
							{
								try{
									// Type.GetType with a plain name looks in the calling assembly
									// and mscorlib and returns null when nothing matches, so an
									// unknown class skips the rest without a message; the catch
									// logs exceptions such as those raised for a malformed name.
									classNameToInvokeMethod=Type.GetType(internalFunctionToRun_class);
								} catch(Exception e){
									UnityEngine.Debug.LogError ("The class associates with the parameter seems not good or the class doesn't exist in your project " +
									" -  file " + "GUI_actionButton.cs" + " - " +
									"Object: " + gameObject.name + " - " +
									"parameter: " + "internal Function To Run_class");
								}
							}
							
							if (classNameToInvokeMethod!=null)
							{
								MethodInfo methodToLoad=null;
								
								// GetMethod finds a public method with this name, static or
								// instance; if overloads share the name it throws, and the outer
								// catch logs that.
								methodToLoad = classNameToInvokeMethod.GetMethod(internalFunctionToRun_method); //methodToLoad est une methode publique
								
								UnityEngine.Debug.Log("ok");
								
								if (methodToLoad==null)
								{
									UnityEngine.Debug.LogError ("The function associates with the parameter seems not good or the function " +
									"doesn't exist in the file (" + internalFunctionToRun_class + ") or is not STATIC" +
									" -  file " + "GUI_actionButton.cs" + " - " +
									"Object: " + gameObject.name + " - " +
									"parameter: " + "internal Function To Run_method");
								}
								else
								{
									try{
										UnityEngine.Debug.Log("ok 2");
										// Looks the method up again by name and calls it with no
										// target and no arguments, so a method that needs either
										// throws here and ends in the warning below.
										classNameToInvokeMethod.InvokeMember(internalFunctionToRun_method, BindingFlags.InvokeMethod, null, null, null);
									} catch(Exception e) {
										UnityEngine.Debug.LogWarning ("An error occured trying to invoke the function " + 
										" -  file " + "GUI_actionButton.cs" + " - " +
										"Object: " + gameObject.name + " - " +
										"parameter: " + "internal Function To Run");
									}
								}
							}
					} catch(Exception e){
						// Catches whatever the inner blocks let through, such as an ambiguous
						// method name, so a bad setting only logs a warning instead of breaking
						// the GUI pass.
						UnityEngine.Debug.LogWarning ("An error occured trying to display the menu " +
						" -  file " + "GUI_actionButton.cs" + " - " +
						"Object: " + gameObject.name + " - " +
						"parameter: " + "internal Function To Run");
					}
                } //end of button selected
                else
                {
                    // Logged on every click while the method name is empty.
                    UnityEngine.Debug.LogWarning ("No function associate with the parameter " +
                                  " -  file " + "GUI_actionButton.cs" + " - " + 
                                  "Object: " + gameObject.name + " - " + 
                                  "parameter: " + "internal Function To Run");
                }
            }
        }
		
        if (buttonAction == buttonAction_enum.webplayer_URL_URI)
        {
            int textureWidth = texture_largeDPIScreen.width;
            int textureHeight = texture_largeDPIScreen.height;

            setActionButtonPosition(textureWidth, textureHeight);

			if (GUI.Button(actionButtonPosition, new GUIContent(texture_largeDPIScreen), skin.button))
            {
                // Only load_webpage acts, and only when URL_URI is non-empty.
                switch (webplayer_effect)
                {
                    case webplayerQuitEffect_enum.load_webpage:
                        {
                            if (URL_URI == string.Empty)
                            {
                            }
                            else
                            {
                                Application.OpenURL(URL_URI);
                            }

                            break;
                        }
                    case webplayerQuitEffect_enum.previous_page:
                        {
                            break;
                        }
                    case webplayerQuitEffect_enum.next_page:
                        {
                            break;
                        }
                } //end of switch
            }
        }
        
        if (buttonAction == buttonAction_enum.switch_visibility)
        {
            int textureWidth = texture_largeDPIScreen.width;
            int textureHeight = texture_largeDPIScreen.height;

            setActionButtonPosition(textureWidth, textureHeight);

			if (GUI.Button(actionButtonPosition, new GUIContent(texture_largeDPIScreen), skin.button))
            {
                // activeSelf reads each object's own flag, so an object under an inactive parent
                // still flips even though it stays hidden.
                foreach (GameObject toSwitch in this.objectsList_ifNeeded)
                {
                    if (toSwitch.activeSelf) {
                        toSwitch.SetActive(false);
                    } else {
                        toSwitch.SetActive(true);
                    }
                } //end of foreach GameObject toSwitch in this.objectsList_ifNeeded
            }
        }
        
        // display the texture without any action
        if (buttonAction == buttonAction_enum.do_nothing)
        {
            int textureWidth = texture_largeDPIScreen.width;
            int textureHeight = texture_largeDPIScreen.height;
            
            setActionButtonPosition(textureWidth, textureHeight);
            
            // A label shows the texture in the same computed rectangle but reacts to no click.
            GUI.Label (actionButtonPosition, new GUIContent(texture_largeDPIScreen));
        }
    }
    


    /// <summary>
    /// Sets x and y from the two position modes, then sets the size to the image's own width and
    /// height, so the rectangle matches the texture. Every enum value has a case, so both
    /// coordinates are written on each call.
    /// </summary>
    private void setActionButtonPosition(float imageWidth, float imageHeight)
    {
        switch (horizontalPosition)
        {
            case actionButtonHorizontalPos_enum.left:
                {
                    actionButtonPosition.x = 0;
                    break;
                }
            case actionButtonHorizontalPos_enum.left_margin50:
                {
                    actionButtonPosition.x = 50;
                    break;
                }
            case actionButtonHorizontalPos_enum.center:
                {
                    // Screen.width / 2 is integer division done before the float subtraction; for
                    // an 800-pixel screen and a 200-pixel image, x = 400 − 100 = 300.
                    actionButtonPosition.x = (int)(Screen.width / 2 - imageWidth / 2);
                    break;
                }
            case actionButtonHorizontalPos_enum.right:
                {
                    // The button's right edge touches the screen edge; the margin variant below
                    // moves it 50 pixels in.
                    actionButtonPosition.x = (int)(Screen.width - imageWidth);
                    break;
                }
            case actionButtonHorizontalPos_enum.right_margin50:
                {
                    actionButtonPosition.x = (int)(Screen.width - imageWidth - 50);
                    break;
                }
            case actionButtonHorizontalPos_enum.free_in_pixel:
                {
                    if (freeHorizontalPos_reverse)
                    {
                        // On an 800-pixel screen with freeHorizontalPos 100 and a 200-pixel image,
                        // x = 800 − 100 − 200 = 500, leaving 100 pixels between the button's right
                        // edge and the screen edge.
                        actionButtonPosition.x = (int)(Screen.width - freeHorizontalPos - imageWidth);
                    }
                    else
                    {
                        actionButtonPosition.x = (int)freeHorizontalPos;
                    }

                    break;
                }
            case actionButtonHorizontalPos_enum.free_in_pourcentage:
                {
                    if (freeHorizontalPos_reverse)
                    {
                        // With 25 percent, an 800-pixel screen and a 200-pixel image, this gives
                        // 800 − 200 − 200 = 400, while the plain branch gives 200. Values above
                        // 100 or below 0 push the button partly or fully off screen.
                        actionButtonPosition.x = (int)(Screen.width - ((Screen.width * freeHorizontalPos) / 100) - imageWidth);
                    }
                    else
                    {
                        actionButtonPosition.x = (int)((Screen.width * freeHorizontalPos) / 100);
                    }
                    break;
                }
        }

        switch (verticalPosition)
        {
            case actionButtonVerticalPos_enum.top:
                {
                    actionButtonPosition.y = 0;
                    break;
                }
            case actionButtonVerticalPos_enum.top_margin50:
                {
                    actionButtonPosition.y = 50;
                    break;
                }
            case actionButtonVerticalPos_enum.center:
                {
                    // The vertical cases mirror the horizontal ones using Screen.height, with y
                    // growing downward from the top as in GUI coordinates.
                    actionButtonPosition.y = (int)(Screen.height / 2 - imageHeight / 2);
                    break;
                }
            case actionButtonVerticalPos_enum.bottom:
                {
                    actionButtonPosition.y = (int)(Screen.height - imageHeight);
                    break;
                }
            case actionButtonVerticalPos_enum.bottom_margin50:
                {
                    actionButtonPosition.y = (int)(Screen.height - imageHeight - 50);
                    break;
                }
            case actionButtonVerticalPos_enum.free_in_pixel:
                {
                    if (freeVerticalPos_reverse)
                    {
                        // For a 1000-pixel-high screen, freeVerticalPos 50 and a 100-pixel image,
                        // y = 1000 − 50 − 100 = 850.
                        actionButtonPosition.y = (int)(Screen.height - freeVerticalPos - imageHeight);
                    }
                    else
                    {
                        actionButtonPosition.y = (int)freeVerticalPos;
                    }

                    break;
                }
            case actionButtonVerticalPos_enum.free_in_pourcentage:
                {
                    if (freeVerticalPos_reverse)
                    {
                        actionButtonPosition.y = (int)(Screen.height - ((Screen.height * freeVerticalPos) / 100) - imageHeight);
                    }
                    else
                    {
                        actionButtonPosition.y = (int)((Screen.height * freeVerticalPos) / 100);
                    }
                    break;
                }
        } //end of switch

        // The int casts above truncate toward zero, so each coordinate loses its fraction before
        // it is stored here.
        actionButtonPosition.Set(actionButtonPosition.x, actionButtonPosition.y, imageWidth, imageHeight);
    }
	
	

    /// <summary>
    /// Returns imageVarToChange itself when no prefix, suffix or force flag is given. Otherwise it
    /// returns the texture loaded from the GUI resources folder, or null after logging when the
    /// load fails.
    /// </summary>
    private Texture changeImageBasedonPreOrSuffix(
                        Texture imageVarToChange, 
                        string prefix = "", string suffix = "", 
                        bool forceUsingShortVersion = false, 
                        bool forceUsingLongVersion = false)
    {
        Texture found = null;

        if ((prefix == string.Empty && suffix == string.Empty) &&
           (!forceUsingShortVersion && !forceUsingLongVersion))
        {
            return imageVarToChange;
        }
        else
        {
            // For a texture named btn_quit_hd with prefix btn_ and suffix _hd, the short name
            // becomes quit and the long name btn_quit_hd.
            string foundNameShorterVersion = imageVarToChange.name;
            string foundNameLongerVersion = string.Empty;

            // A name that starts with the prefix loses it.
            if (prefix != string.Empty && imageVarToChange.name.StartsWith(prefix))
            {
                foundNameShorterVersion = imageVarToChange.name.Substring(prefix.Length);
            }

            // Then one that ends with the suffix loses it too, so both can be removed.
            if (suffix != string.Empty && foundNameShorterVersion.EndsWith(suffix))
            {
                foundNameShorterVersion = foundNameShorterVersion.Substring(0, foundNameShorterVersion.Length - suffix.Length);
            }

            // The long name is rebuilt from the short one, so a name that carried only one of the
            // two affixes gains the other here.
            foundNameLongerVersion = prefix + foundNameShorterVersion + suffix;


			try{
	            // forceUsingShortVersion wins when both force flags are set. Without them, a name
	            // carrying the prefix or the suffix loads the short name and any other name loads
	            // the long one; for example, quit with prefix btn_ loads GUI/btn_quit.
	            if (forceUsingShortVersion)
	            {
	                // Resources.Load returns null when no asset exists under that path, which the
	                // check below reports. An asset that is not a Texture makes the cast throw,
	                // which the catch reports.
	                found = (Texture)Resources.Load("GUI/" + foundNameShorterVersion);
	            }
	            else if (forceUsingLongVersion)
	            {
	                found = (Texture)Resources.Load("GUI/" + foundNameLongerVersion);
	            }
	            else if ((prefix != string.Empty && imageVarToChange.name.StartsWith(prefix)) || (suffix != string.Empty && imageVarToChange.name.EndsWith(suffix)))
	            {
	                // Contain the prefix / suffix in the string > load the short version without the prefix / suffix
	                found = (Texture)Resources.Load("GUI/" + foundNameShorterVersion);
	            }
	            else
	            {
	                // Do not contain the prefix / suffix in the string > load the long version
	                found = (Texture)Resources.Load("GUI/" + foundNameLongerVersion);
	            }

            	if (found == null)
            	{
                	UnityEngine.Debug.LogError("Unable to find the image, please check for the prefix and suffix parameters " +
                    	               " -  file " + "GUI_actionButton.cs" + " - " + 
                        	              "Object: " + gameObject.name + " - " + 
                            	           "button name (if given): " + buttonName);
            	}
			} catch(Exception e) {
				UnityEngine.Debug.LogError("Unable to find the image, please check for the prefix and suffix parameters " +
            	               " -  file " + "GUI_actionButton.cs" + " - " + 
                	              "Object: " + gameObject.name + " - " + 
                    	           "button name (if given): " + buttonName);
			}
        }

        // Still null here when the load or the cast failed.
        return found;
    } //end of change image 
}
