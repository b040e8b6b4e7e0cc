/*
 * Keeps a static list of debug lines and draws them in a draggable on-screen window. Callers
 * register a line through tracksVariable, which creates or updates an objectToTrack_cl and
 * rebuilds the whole text from every line. It returns the line's ID so the caller can pass it back
 * later to update the same line. Negative special IDs count errors and warnings instead, and these
 * are shown as totals at the bottom. OnGUI shows the text only while applicationStatus is
 * debugging, with buttons to clear it or append it to a dated log file.
 */
using UnityEngine;
using System.Collections.Generic;

public class devtools : MonoBehaviour
{

    public applicationStatus_enum applicationStatus;

    public static specialID_st specialID = new specialID_st();
    static int[] nbErrorsWarnings = new int[2];
   
    public static int maxCharacterForAligment = 0;

    public enum applicationStatus_enum
    {
        debugging,
        release
    }

    static string textToDisplay = string.Empty;

    static List<objectToTrack_cl> objectToTrack_list = new List<objectToTrack_cl>();

    //////
    public struct specialID_st
    {
        public int warning;
        public int error;
        public int dynamicMessage;
        public int textOnly;
    }

    /// <summary>
    /// Unity builds this instance, and only then are the static special IDs set; until a devtools
    /// component exists, all four are 0.
    /// </summary>
    devtools()
    {

        specialID.warning = -100;
        specialID.error = -155;
        specialID.dynamicMessage = -50;
        specialID.textOnly = 0;
    }

    public static void appendMsg(string msg)
    {
        // Prepends, so the newest message is on top; the text lasts only until the next
        // tracksVariable call, which rebuilds it from the tracked lines.
        textToDisplay = msg + "\n" + textToDisplay;
    }


    public static int tracksVariable(string textToDisplay, int trackerID = 0, ObjectToTrack_POI_enum POI_type = ObjectToTrack_POI_enum.textOnly, object propertyToTrack = null, object objectToTrackWithMethod = null, genericDelegator method = null, params UnityEngine.Object[] method_arg)
    {
   
        int trackerID_result = 0;
        objectToTrack_cl newTracker = null;

        // A positive ID not yet issued creates a new line whose ID is the next one from the
        // counter, not the one passed in. An issued ID updates list entry ID-1, which holds
        // because each tracker made here is appended right after taking its ID. An issued ID past
        // the list's end changes nothing and returns 0.
        if(trackerID > 0) {  if(!objectToTrack_cl.isRegistered(trackerID))
                                    {  
			                             newTracker = new objectToTrack_cl(textToDisplay, POI_type, propertyToTrack, objectToTrackWithMethod, method, method_arg);
                                        trackerID_result = newTracker.getTrackerID();
                                     } 

                               else if((trackerID>0) && (trackerID <= objectToTrack_list.Count)) 
                                    {   
				                             objectToTrack_list[trackerID -1].update(textToDisplay, POI_type, propertyToTrack, objectToTrackWithMethod, method, method_arg);
                                          trackerID_result = objectToTrack_list[trackerID -1].getTrackerID();
                                    }
                        }

        else {
            
            // Error and warning IDs only raise a counter and return 0; the text passed with them
            // is not shown.
            if (trackerID == specialID.error) {
                
                nbErrorsWarnings[0]++;
                }

            else if (trackerID == specialID.warning) {

                nbErrorsWarnings[1]++;
                }

            else if (trackerID == specialID.dynamicMessage)
            {
                // display nothing !!!
            }

            else
            {   
			    // Reached by ID 0, the default, and by any other non-special negative value, so
			    // calling with 0 every time adds a new line on every call.
			    newTracker = new objectToTrack_cl(textToDisplay, POI_type, propertyToTrack, objectToTrackWithMethod, method, method_arg); 
                trackerID_result = newTracker.getTrackerID();
            }
                }
	    
		
		
		// adding
		if(newTracker != null)
		    objectToTrack_list.Add(newTracker);

        // reset full message display

        devtools.textToDisplay = string.Empty;
        
		// build the display
        foreach (objectToTrack_cl item in objectToTrack_list)
        {
            if (item.TextOnly())
            {
                devtools.textToDisplay += item.TextToDisplay() +  "\r\n";
            }
            else
            {
                string text;
                int var_nb_whites;
                string nb_whites;              

                    // Aligned form: with maxCharacterForAligment 10, the label speed gives speed :
                    // followed by five spaces and then the value, while temperature is cut to
                    // temperatur with no padding.
                    if (maxCharacterForAligment > 0)
                {
                    var_nb_whites = 0;
                    nb_whites = string.Empty;

                    // if text too long, truncate it
                    if (maxCharacterForAligment < item.TextToDisplay().Length)
                    {
                        text = item.TextToDisplay().Substring(0, maxCharacterForAligment);
                    }
                    else
                    {
                        text = item.TextToDisplay();
                    }


                    if (maxCharacterForAligment > text.Length)
                        var_nb_whites = maxCharacterForAligment - text.Length;

			         for (int i = 0; i<var_nb_whites;i++)
                    {
                        nb_whites = nb_whites + " ";
                    }

                            devtools.textToDisplay = devtools.textToDisplay + text + " : " + nb_whites + item.POI_value() + System.Environment.NewLine;
                }
                    else
                    {
                        devtools.textToDisplay = devtools.textToDisplay + item.TextToDisplay() + " : " + item.POI_value() + System.Environment.NewLine;
                    }
            }
        }

            // last thing to be displayed (bottom of text)
            if (nbErrorsWarnings[0] > 0)
            {
                devtools.textToDisplay = devtools.textToDisplay + "\nERRORS : " + nbErrorsWarnings[0];
            }

            if (nbErrorsWarnings[1] > 0)
            {
                devtools.textToDisplay = devtools.textToDisplay + "\nWARNINGS : " + nbErrorsWarnings[1];
            }
            
            return trackerID_result;
        	
	}

    
	public static void clearHistory()
    {
        textToDisplay = string.Empty;
    }
    
	public static void saveHistory()
    {
        System.IO.StreamWriter SW;
        // Appends to a file in persistentDataPath named after today's short date with slashes
        // replaced by spaces, so each day gets one file.
        SW = new System.IO.StreamWriter(Application.persistentDataPath+"/debuglog_"+(System.DateTime.Today.ToShortDateString().Replace("/"," "))+".txt", true);
        // The text is written as it is (not as a format), and the file is closed even when the
        // write fails.
        try
        {
            SW.WriteLine(textToDisplay);
            SW.Flush();
        }
        finally
        {
            SW.Close();
        }

        // Opens the saved log with the system's default handler for .txt files.
        System.Diagnostics.Process.Start(Application.persistentDataPath + "/debuglog_" + (System.DateTime.Today.ToShortDateString().Replace("/", " ")) + ".txt");

    }
	
    static Vector2 scrollViewPos;
    static Rect windowRect;

    void Start()
    {
        windowRect = new Rect(0, 0, Screen.width / 2, Screen.height);
    }

    void Update()
    {
    }



    void OnGUI()
    {
		
            	// The width is reset to half the screen every frame, while position and height
            	// come from the last drag.
            	windowRect = GUI.Window(999, new Rect(windowRect.xMin, windowRect.yMin, Screen.width / 2, windowRect.height), debugWindow, "Debug Window for Dev Only");
    }
  

    void debugWindow(int windowID)
    {
        // In release, OnGUI still draws the window frame and title; only the content is left out.
        if (applicationStatus == applicationStatus_enum.debugging)
        {
            // These settings change the shared GUI.skin box style, so they affect every box drawn
            // with that skin after this point.
            GUI.skin.box.alignment = TextAnchor.UpperLeft;

            GUI.skin.box.fontSize = 20;

            GUILayout.BeginHorizontal();
            if (GUILayout.Button("Clear History"))
            {
                clearHistory();
            }
            GUILayout.Label("     ");

            if (GUILayout.Button("Save History"))
            {
                saveHistory();
            }
            GUILayout.EndHorizontal();

            scrollViewPos = GUILayout.BeginScrollView(scrollViewPos, GUILayout.MinHeight(Screen.height - 60));

            GUI.skin.box.wordWrap = true;

            GUILayout.Box(textToDisplay);

            GUILayout.EndScrollView();
            // Only the top 20 pixels of the window act as the drag handle.
            GUI.DragWindow(new Rect(0, 0, Screen.width / 2, 20));
        }
    }

}
