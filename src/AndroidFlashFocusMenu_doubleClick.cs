/*
 * Shows a camera options panel across the bottom fifth of the screen and applies the chosen flash
 * and focus settings through the Vuforia CameraDevice. Update watches mouse releases and toggles
 * mMenuToShow according to menuDisplayingMode or a one-shot request made through
 * switchDisplayMenu. OnGUI then draws whichever panel that field selects. Each panel button hides
 * the panel again and sets mButtonPressed, which makes the next qualifying release only clear that
 * flag. Start decides once whether the SantaClaus switch button may appear, and DrawMenu shows it
 * only while one particular image target is tracked.
 */
using UnityEngine;
using Vuforia;

public class AndroidFlashFocusMenu_doubleClick : MonoBehaviour {

    /// <summary>
    /// Chooses which release pattern toggles the panel; with dontDisplay, Update ignores releases
    /// unless switchDisplayMenu has set the one-shot flag.
    /// </summary>
    public enum menuDisplayingMode_enum {dontDisplay, onSimpleClick, onDoubleClick};
    public menuDisplayingMode_enum menuDisplayingMode = menuDisplayingMode_enum.onDoubleClick;
	
	public enum PereNoelVisible_enum {none,pereNoel1,pereNoel2};
	/// <summary>
	/// Set by Start from the current UTC time; DrawMenu offers the switch button only while it is
	/// true.
	/// </summary>
	public static bool enable2ndSantaClaus = false;
	/// <summary>
	/// Static, so one value is shared by every instance of this type; DrawMenu flips it between
	/// pereNoel1 and pereNoel2.
	/// </summary>
	public static PereNoelVisible_enum SantaClaus;
    public static System.DateTime datetime_SantaClaus2_trigger;
    private static System.DateTime datetime_now;

    private enum MenuMode
    {
        MENU_OFF, MENU_CAMERA_OPTIONS, MENU_FOCUS_MODES
    }

    /// <summary>
    /// Last focus mode the camera accepted; DrawFocusModes compares choices against it and
    /// overwrites it only when SetFocusMode reports success.
    /// </summary>
    CameraDevice.FocusMode mFocusMode = CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO;   

    private MenuMode mMenuToShow;
    /// <summary>
    /// Set when a panel button is clicked; the next release that passes Update's test is spent
    /// clearing this flag instead of toggling the panel.
    /// </summary>
    private bool mButtonPressed;
    /// <summary>
    /// Holds the torch state requested by the Flash button, so the button can alternate and
    /// OnApplicationPause can restore it.
    /// </summary>
    private bool mFlashEnabled;
    private Rect mAreaRect;
    /// <summary>
    /// Time of the last release that did not toggle the panel; it is set to -1 after a toggle, so
    /// Time.time + 1 always fails the 0.3 s test and a third quick release cannot count as a second
    /// double click.
    /// </summary>
    float doubleClickTime;

    /// <summary>
    /// One-shot request: while true, the next release toggles the panel whatever menuDisplayingMode
    /// says. Calling switchDisplayMenu twice before a release cancels the request.
    /// </summary>
    private static bool doubleClickForceDisplaying=false;
    public static void switchDisplayMenu()
    {
        doubleClickForceDisplaying=!doubleClickForceDisplaying;
    }
    
    void Start()
    {
        // The area is computed here and again on every DrawMenu call, so it follows changes in
        // screen size or orientation.
        computePosition();

        datetime_SantaClaus2_trigger = new System.DateTime(2014,1,1);

        AndroidFlashFocusMenu_doubleClick.datetime_now = System.DateTime.UtcNow;

        // Evaluated once per Start, so a session that runs past the trigger moment keeps the
        // earlier result.
        enable2ndSantaClaus = datetime_now >= datetime_SantaClaus2_trigger;
    }

    public void OnApplicationPause(bool pause)
    {
        // Need to reactivate flash if it was enabled and the app was paused
        if (!pause)
        {
            if (mFlashEnabled)
            {
                // Stores the call's result, so if the torch cannot be re-enabled the flag drops to
                // false and the next Flash press asks to turn it on.
                mFlashEnabled = CameraDevice.Instance.SetFlashTorchMode(true);
            }
        }
    }


    public void Update()
    {
        // In onDoubleClick mode with releases at 5.0 s and 5.2 s, the first release fails the test
        // and is recorded by the else branch; the second gives 0.2 < 0.3 and toggles the panel.
        if ((doubleClickForceDisplaying || menuDisplayingMode == menuDisplayingMode_enum.onSimpleClick) ? Input.GetMouseButtonUp(0) : menuDisplayingMode == menuDisplayingMode_enum.onDoubleClick ? (Input.GetMouseButtonUp(0) && Time.time - doubleClickTime < .3f) : false)
        {
            doubleClickTime = -1;
            if (doubleClickForceDisplaying || !mButtonPressed)
            {
                if (doubleClickForceDisplaying || Input.GetMouseButtonUp(0))
                {
                    if (mMenuToShow == MenuMode.MENU_OFF)
                    {
                        mMenuToShow = MenuMode.MENU_CAMERA_OPTIONS;
                    }
                    else
                    {
                        mMenuToShow = MenuMode.MENU_OFF;
                    }
                    // This toggle spends the one-shot request, so later releases follow
                    // menuDisplayingMode again.
                    if(doubleClickForceDisplaying)
                        doubleClickForceDisplaying= !doubleClickForceDisplaying;
                }
            }
            else
            {
                // Because doubleClickTime is already -1, reopening the panel in double-click mode
                // now needs a fresh quick pair of releases.
                mButtonPressed = false;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            doubleClickTime=Time.time;
        }
    }

    public void OnGUI()
    {
        // OnGUI can run several times per frame for layout and repaint events, so the panel is
        // rebuilt from mMenuToShow on every call.
        switch (mMenuToShow)
        {
            case MenuMode.MENU_CAMERA_OPTIONS:
                DrawMenu();
                break;

            case MenuMode.MENU_FOCUS_MODES:
                DrawFocusModes();
                break;

            default:
                break;
        }
    }

    void DrawMenu()
    {
        computePosition();


        // A new stretching copy of the skin's button style is built on each draw and used for the
        // area groups and every button, so the buttons share the strip's width and height.
        GUIStyle defaultStyle = new GUIStyle(GUI.skin.button);
        defaultStyle.stretchWidth = true;
        defaultStyle.stretchHeight = true;

        GUILayout.BeginArea(mAreaRect);

        GUILayout.BeginVertical(defaultStyle);
        GUILayout.BeginHorizontal(defaultStyle);

        if (GUILayout.Button("Flash", defaultStyle))
        {
            if (!mFlashEnabled)
            {
                // The flag follows the request rather than the call's result, so the button
                // alternates even if the torch call fails.
                CameraDevice.Instance.SetFlashTorchMode(true);
                mFlashEnabled = true;
            }
            else
            {
                CameraDevice.Instance.SetFlashTorchMode(false);
                mFlashEnabled = false;
            }

            // Hide the menu after click
            mMenuToShow = MenuMode.MENU_OFF;
            mButtonPressed = true;
        }


		if(enable2ndSantaClaus)
		{
	        // Shows the switch button only while the target with exactly this name is in the
	        // TRACKED state; the break stops the scan at the first such target, so at most one
	        // button is added.
	        foreach (TrackableBehaviour tb in TrackerManager.Instance.GetStateManager().GetActiveTrackableBehaviours())
	        {
	            if(tb.TrackableName=="10x15_carte_postale_atelier_HD" && tb.CurrentStatus==TrackableBehaviour.Status.TRACKED)
	            {
	                if (GUILayout.Button("Changer de\nPère Noël", defaultStyle))
	                {
	                    // A value of none matches neither branch and stays none.
	                    if(SantaClaus==PereNoelVisible_enum.pereNoel1)
	                    {
	                        SantaClaus = PereNoelVisible_enum.pereNoel2;
	                    }
	                    else if (SantaClaus==PereNoelVisible_enum.pereNoel2)
	                    {
	                        SantaClaus = PereNoelVisible_enum.pereNoel1;
	                    }

	                    // Hide the menu after click
	                    mMenuToShow = MenuMode.MENU_OFF;
	                    mButtonPressed = true;
	                }
	                break;
	            }
	        }
		}



        if (GUILayout.Button("Activer l'autofocus", defaultStyle))
        {
            
            // The panel hides whether or not the camera accepts trigger-auto; mFocusMode changes
            // only on success.
            if (CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO))
            {
                mFocusMode = CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO;
            }

            // Hide the menu after click
            mMenuToShow = MenuMode.MENU_OFF;
            mButtonPressed = true;
        }

        GUILayout.EndHorizontal();
        GUILayout.EndVertical();

        GUILayout.EndArea();

    }

    private void DrawFocusModes()
    {
        CameraDevice.FocusMode newSetMode = EnumOptionList(mFocusMode);

        
        // Only a click on a mode other than the stored one reaches the camera.
        if (newSetMode != mFocusMode)
        {
            if (CameraDevice.Instance.SetFocusMode(newSetMode))
            {
                mFocusMode = newSetMode;
            }

            // Hide the menu after click
            mMenuToShow = MenuMode.MENU_OFF;
            mButtonPressed = true;
        }
        
    }

    /// <summary>
    /// Lists every FocusMode value as a full-screen column of toggles. The current mode is drawn in
    /// white and its toggle result is ignored; the others are gray. Clicking a gray one returns
    /// that value, otherwise setMode comes back unchanged.
    /// </summary>
    private static CameraDevice.FocusMode EnumOptionList(CameraDevice.FocusMode setMode)
    {
        // Retrieve the type and values of the enum
        System.Type enumType = setMode.GetType();
        System.Array enumValues = System.Enum.GetValues(enumType);

        GUIStyle defaultStyle = new GUIStyle(GUI.skin.button);
        defaultStyle.stretchHeight = true;
        defaultStyle.stretchWidth = true;

        GUIStyle toggleOptionStyle = new GUIStyle(GUI.skin.button);
        toggleOptionStyle.stretchHeight = true;
        toggleOptionStyle.stretchWidth = true;
        toggleOptionStyle.normal.textColor = Color.gray;
        toggleOptionStyle.onNormal.textColor = Color.gray;
        toggleOptionStyle.focused.textColor = Color.gray;
        toggleOptionStyle.onFocused.textColor = Color.gray;
        toggleOptionStyle.active.textColor = Color.gray;
        toggleOptionStyle.onActive.textColor = Color.gray;
        toggleOptionStyle.hover.textColor = Color.gray;
        toggleOptionStyle.onHover.textColor = Color.gray;

        GUIStyle selectedOptionStyle = new GUIStyle(toggleOptionStyle);
        selectedOptionStyle.normal.textColor = Color.white;
        selectedOptionStyle.onNormal.textColor = Color.white;
        selectedOptionStyle.focused.textColor = Color.white;
        selectedOptionStyle.onFocused.textColor = Color.white;
        selectedOptionStyle.active.textColor = Color.white;
        selectedOptionStyle.onActive.textColor = Color.white;
        selectedOptionStyle.hover.textColor = Color.white;
        selectedOptionStyle.onHover.textColor = Color.white;

        CameraDevice.FocusMode newSetMode = setMode;

        GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));

        GUILayout.BeginVertical();

        // Loop over the values
        foreach (CameraDevice.FocusMode val in enumValues)
        {
            if (val == setMode)
            {
                GUILayout.Toggle(true, val.ToString(), selectedOptionStyle);
            }
            else if (GUILayout.Toggle(false, val.ToString(), toggleOptionStyle))
            {
                newSetMode = val;
            }

        }

        GUILayout.EndVertical();
        GUILayout.EndArea();

        return newSetMode;
    }

    void computePosition()
    {
        int width = Screen.width;
        int height = Screen.height / 5;
        int posX = 0;
        // Full-width strip over the bottom fifth of the screen. For a 1080 × 1920 screen, height
        // is 1920 / 5 = 384 and the top edge is 1920 − 384 = 1536; integer division drops any
        // remainder.
        int posY = Screen.height - height;

        mAreaRect = new Rect(posX, posY, width, height);
    }

}
