/*
 * Exercises the interface components through the simulated Player. These are the devtools debug
 * window and its tracked variables, GUI_actionButton with each action and anchor mode, the move
 * and frees panels that detach listed objects, the camera flash and focus menu with its tap modes,
 * the two Santa Claus activators, and a typing text animation. Tests build components on fresh
 * GameObjects, step frames, click drawn labels or send raw mouse events. They then read results
 * from Player.log, Player.drawn, DebugText() or the state of objects, the camera device and static
 * fields.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class InterfaceTests : Scene
{
    /// <summary>
    /// Passed to tracksVariable as a method entry; its value 42 appears in the window.
    /// </summary>
    object Answer()
    {
        return 42;
    }

    /// <summary>
    /// Also passed as a method entry; its null result is shown as "N/A".
    /// </summary>
    object Nothing()
    {
        return null;
    }

    [Fact]
    public void J25_Devtools()
    {
        devtools debug = new GameObject("debug").AddComponent<devtools>();
        // Given only a text, the call adds a plain line. Given ID 0 and a property, it registers a
        // new entry and returns that entry's ID. The later call passes the ID back to update the
        // same entry from 12 to 13 instead of adding a line.
        devtools.tracksVariable("only text");
        int speed = devtools.tracksVariable("speed", 0, ObjectToTrack_POI_enum.property, 12);
        devtools.tracksVariable("answer", 0, ObjectToTrack_POI_enum.method, null, this, Answer);
        devtools.tracksVariable("nothing", 0, ObjectToTrack_POI_enum.method, null, this, Nothing);
        devtools.tracksVariable("speed", speed, ObjectToTrack_POI_enum.property, 13);
        // The alignment width is set after the entries are registered. Even so, every value in the
        // expected text starts in column 13: "speed :" plus 6 spaces, "answer :" plus 5, "nothing
        // :" plus 4.
        devtools.maxCharacterForAligment = 10;
        // The error ID adds no line of its own; it only raises the count shown as "ERRORS : 1".
        devtools.tracksVariable("failure", devtools.specialID.error);
        devtools.appendMsg("hello");
        Player.Frame();
        Assert.True(Shown("Debug Window for Dev Only"));
        string nl = System.Environment.NewLine;
        // Expected order: appended messages end in \n, the text-only line ends in \r\n, tracked
        // entries end in Environment.NewLine, and the error count comes last after a \n.
        Assert.Equal("hello\nonly text\r\nspeed :      13" + nl + "answer :     42" + nl + "nothing :    N/A" + nl + "\nERRORS : 1", DebugText());

        Player.Click("Clear History");
        Player.Frame();
        Assert.Equal(string.Empty, DebugText());
        devtools.appendMsg("saved line");
        Player.Frame();
        Player.Click("Save History");
        Player.Frame();
        // Save History writes a debuglog_*.txt file to persistentDataPath, which Scene points at
        // dataPath.
        string[] saved = Directory.GetFiles(dataPath, "debuglog_*.txt");
        Assert.Contains("saved line", File.ReadAllText(Assert.Single(saved)));

        // A method line that fails, here for want of its object, is reported and shows "(error)".
        Assert.Throws<System.Reflection.TargetException>(() => devtools.tracksVariable("broken", 0, ObjectToTrack_POI_enum.method, null, null, Answer));
        Player.Frame();
        Assert.Contains("broken :     (error)", DebugText());
        Assert.Contains(Player.log, line => line.StartsWith("Error: error: the method is given but the object is null"));

        // In release status, only the Window itself is drawn and none of its contents.
        debug.applicationStatus = devtools.applicationStatus_enum.release;
        Player.Frame();
        Assert.Equal("Window", Assert.Single(Player.drawn).kind);
    }

    /// <summary>
    /// Builds a button with a 200x100 texture named "icon", which is the label that Player.Click
    /// and the drawn checks look for.
    /// </summary>
    static GUI_actionButton ActionButton(GUI_actionButton.buttonAction_enum action)
    {
        GUI_actionButton button = new GameObject("button").AddComponent<GUI_actionButton>();
        button.buttonAction = action;
        button.texture_largeDPIScreen = new Texture2D(200, 100) { name = "icon" };
        button.skin = GUI.skin;
        return button;
    }

    /// <summary>
    /// One frame draws the button, the click hits "icon", and a second frame lets the action run.
    /// </summary>
    static void Press()
    {
        Player.Frame();
        Player.Click("icon");
        Player.Frame();
    }

    [Fact]
    public void J26_GUIActionButton()
    {
        GUI_actionButton button = ActionButton(GUI_actionButton.buttonAction_enum.launch_builtin_scene);
        Player.Frame();
        // With no scene name set, the launch button is not drawn.
        Assert.DoesNotContain(Player.drawn, d => d.text == "icon");
        button.SceneNameToLaunch_adress = "marche";
        Press();
        Assert.Contains("LoadLevel marche", Player.log);
        button.buttonAction = GUI_actionButton.buttonAction_enum.append_builtin_scene;
        Press();
        Assert.Contains("LoadLevelAdditive marche", Player.log);

        // The reset action finds the object named twistPivot, which is turned 180 degrees on z
        // here, and zeroes its rotation.
        GameObject pivot = new GameObject("twistPivot");
        pivot.transform.localEulerAngles = new Vector3(0, 0, 180);
        button.buttonAction = GUI_actionButton.buttonAction_enum.reset_object;
        Press();
        Assert.Equal(Vector3.zero, pivot.transform.localEulerAngles);

        string program = Path.Combine(dataPath, "program.sh");
        // The external application is a shell script that creates the file "ran" in dataPath. On
        // non-Windows systems it is given user execute permission first.
        File.WriteAllText(program, "#!/bin/sh\ntouch '" + dataPath + "/ran'\n");
        if (!System.OperatingSystem.IsWindows())
        {
            File.SetUnixFileMode(program, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        }
        button.applicationName_adresse = program;
        button.buttonAction = GUI_actionButton.buttonAction_enum.run_external_application;
        Press();
        // The program runs in its own process, so the test polls up to 100 times at 50 ms each,
        // about 5 s, for the file to appear.
        for (int i = 0; i < 100 && !File.Exists(Path.Combine(dataPath, "ran")); i++)
        {
            System.Threading.Thread.Sleep(50);
        }
        Assert.True(File.Exists(Path.Combine(dataPath, "ran")));

        new GameObject("debug").AddComponent<devtools>();
        devtools.appendMsg("to clear");
        button.buttonAction = GUI_actionButton.buttonAction_enum.run_internal_function;
        // The internal function is found by class and method names. An unknown method logs an
        // Error, and an empty method name logs a Warning.
        button.internalFunctionToRun_class = "devtools";
        button.internalFunctionToRun_method = "clearHistory";
        Press();
        Assert.Equal(string.Empty, DebugText());
        button.internalFunctionToRun_method = "noSuchMethod";
        Press();
        Assert.Contains(Player.log, line => line.StartsWith("Error: The function associates with the parameter seems not good"));
        button.internalFunctionToRun_method = string.Empty;
        Press();
        Assert.Contains(Player.log, line => line.StartsWith("Warning: No function associate with the parameter"));

        GameObject shown = new GameObject("shown");
        GameObject hidden = new GameObject("hidden");
        hidden.SetActive(false);
        // The switch action flips each listed object's active state: the shown one is hidden and
        // the hidden one is shown.
        button.objectsList_ifNeeded = new List<GameObject> { shown, hidden };
        button.buttonAction = GUI_actionButton.buttonAction_enum.switch_visibility;
        Press();
        Assert.False(shown.activeSelf);
        Assert.True(hidden.activeSelf);

        button.buttonAction = GUI_actionButton.buttonAction_enum.webplayer_URL_URI;
        Press();
        // The test sets no address, so the URL logged here is the button's own field value.
        Assert.Contains("OpenURL http://www.studio.example", Player.log);

        button.buttonAction = GUI_actionButton.buttonAction_enum.do_nothing;
        Player.Frame();
        // In do_nothing mode, the texture is drawn as a Label rather than as a clickable button.
        Assert.Equal("Label", Player.drawn.Find(d => d.text == "icon").kind);

        button.buttonAction = GUI_actionButton.buttonAction_enum.quit_application;
        Press();
        // Player.quit records that Application.Quit was called.
        Assert.True(Player.quit);
    }

    [Fact]
    public void ActionButtonPositionFollowsItsAnchors()
    {
        // The expected rects on this 1080x1920 screen for the 200x100 button are as follows.
        // Default anchors give x = (1080-200)/2 = 440 and y = 50. The 50 px right and bottom
        // margins give 1080-200-50 = 830 and 1920-100-50 = 1770. 25% reversed gives 1080 - 270 -
        // 200 = 610, and center gives (1920-100)/2 = 910.
        Screen.width = 1080;
        Screen.height = 1920;
        GUI_actionButton button = ActionButton(GUI_actionButton.buttonAction_enum.do_nothing);
        button.texture_largeDPIScreen = new Texture2D(200, 100) { name = "icon" };
        Player.Frame();
        Assert.Equal(new Rect(440, 50, 200, 100), Player.drawn[0].rect);
        button.horizontalPosition = GUI_actionButton.actionButtonHorizontalPos_enum.right_margin50;
        button.verticalPosition = GUI_actionButton.actionButtonVerticalPos_enum.bottom_margin50;
        Player.Frame();
        Assert.Equal(new Rect(830, 1770, 200, 100), Player.drawn[0].rect);
        button.horizontalPosition = GUI_actionButton.actionButtonHorizontalPos_enum.free_in_pourcentage;
        button.freeHorizontalPos = 25;
        button.freeHorizontalPos_reverse = true;
        button.verticalPosition = GUI_actionButton.actionButtonVerticalPos_enum.center;
        Player.Frame();
        Assert.Equal(new Rect(610, 910, 200, 100), Player.drawn[0].rect);
    }

    [Fact]
    public void J27_Move()
    {
        new GameObject("debug").AddComponent<devtools>();
        move panel = new GameObject("move").AddComponent<move>();
        foreach (string name in new[] { "jaune", "orange", "violet" })
        {
            // Each listed object becomes one entry of the panel.
            panel.objList.Add(new move.objectToFree_class { obj = new GameObject(name) });
        }
        Player.Frame();
        // Only the last entry, violet, appears in the debug text. It reads AR controlled until its
        // button is clicked, and shows fixed two frames after the click.
        Assert.Equal("violet : \tAR controlled\r\n", DebugText());
        Player.Click("Violet");
        Player.Frame();
        Player.Frame();
        Assert.Equal("violet : \tfixed\r\n", DebugText());
    }

    [Fact]
    public void J28_Frees()
    {
        new GameObject("debug").AddComponent<devtools>();
        // The ARCamera carries QCARBehaviour and TrackerEventHandler. Here qcar.handlers holds the
        // registered handler while the rides follow the card.
        GameObject arCamera = new GameObject("ARCamera", typeof(QCARBehaviour), typeof(TrackerEventHandler));
        frees panel = arCamera.AddComponent<frees>();
        GameObject card = new GameObject("card");
        card.transform.position = new Vector3(1, 2, 3);
        foreach (string name in new[] { "jaune", "orange", "violet" })
        {
            GameObject ride = new GameObject(name);
            ride.transform.parent = card.transform;
            ride.transform.localPosition = Vector3.zero;
            // Each ride starts as a child of the card at its origin, so its world position is (1,
            // 2, 3).
            panel.objList.Add(new frees.objectToFree_class { obj = ride, parent = card });
        }
        GameObject yellow = panel.objList[0].obj;
        QCARBehaviour qcar = arCamera.GetComponent<QCARBehaviour>();
        // The camera is started so the test can see freeing jaune stop it and restoring jaune
        // start it again.
        CameraDevice.Instance.Start();
        Player.Frame();
        Assert.Single(qcar.handlers);

        Player.Click("Violet");
        Player.Frame();
        Player.Frame();
        Assert.Null(panel.objList[2].obj.transform.parent);
        Assert.Equal("violet : \tfixed\r\n", DebugText());
        Player.Click("Jaune");
        Player.Frame();
        // Freeing jaune unparents it while keeping its world position, unregisters the tracker
        // handler and stops the camera. A second click on jaune puts it back under the card and
        // restores both.
        Assert.Null(yellow.transform.parent);
        Near(new Vector3(1, 2, 3), yellow.transform.position);
        Assert.Empty(qcar.handlers);
        Assert.False(CameraDevice.Instance.started);
        Player.Click("Jaune");
        Player.Frame();
        Assert.Same(card.transform, yellow.transform.parent);
        Assert.Single(qcar.handlers);
        Assert.True(CameraDevice.Instance.started);
        Player.Click("Orange");
        Player.Frame();
        // Orange, clicked after jaune is restored, is detached in the same way.
        Assert.Null(panel.objList[1].obj.transform.parent);
    }

    [Fact]
    public void J29_TrackerEventHandler()
    {
        GameObject arCamera = new GameObject("ARCamera", typeof(QCARBehaviour));
        TrackerEventHandler handler = arCamera.AddComponent<TrackerEventHandler>();
        Player.Frame();
        // On its first frame, the handler registers itself as the only handler of the
        // QCARBehaviour on the same object.
        Assert.Same(handler, Assert.Single(arCamera.GetComponent<QCARBehaviour>().handlers));
    }

    /// <summary>Two taps 0.2 s apart, pressed and released over the spot where the menu's Flash button appears.</summary>
    static void DoubleTap()
    {
        Run(0.5f);
        for (int tap = 0; tap < 2; tap++)
        {
            // Run(0.16f) is 8 frames of 0.02 s; with the press and release frames, each tap takes
            // 10 frames.
            Run(0.16f);
            Player.MouseDown(new Vector3(50, 134, 0));
            Player.Frame();
            Player.MouseUp(new Vector3(50, 134, 0));
            Player.Frame();
        }
    }

    [Fact]
    public void J30_AndroidFlashFocusMenuDoubleClick()
    {
        AndroidFlashFocusMenu_doubleClick menu = new GameObject("menu").AddComponent<AndroidFlashFocusMenu_doubleClick>();
        DoubleTap();
        // Right after the double tap, the Flash button is drawn at (0, 576, 100, 20), and the tap
        // over that spot has not turned the torch on.
        Assert.Equal(new Rect(0, 576, 100, 20), Player.drawn.Find(d => d.text == "Flash").rect);
        Assert.False(CameraDevice.Instance.torch);
        Run(0.1f);
        Assert.True(Shown("Flash"));
        Player.Click("Flash");
        Run(0.04f);
        Assert.True(CameraDevice.Instance.torch);
        // Clicking Flash turns the torch on and closes the menu. The next double tap leaves the
        // menu hidden, and the one after shows it again with the autofocus item.
        Assert.False(Shown("Flash"));
        DoubleTap();
        Assert.False(Shown("Flash"));
        DoubleTap();
        Player.Click("Activer l'autofocus");
        Player.Frame();
        Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO, CameraDevice.Instance.focusMode);

        menu.menuDisplayingMode = AndroidFlashFocusMenu_doubleClick.menuDisplayingMode_enum.onSimpleClick;
        // In single-click mode, releasing the mouse three times shows the menu only after the
        // second release.
        for (int taps = 1; taps <= 3; taps++)
        {
            Player.MouseUp(new Vector3(640, 500, 0));
            Player.Frame();
            Assert.Equal(taps == 2, Shown("Flash"));
        }
        menu.menuDisplayingMode = AndroidFlashFocusMenu_doubleClick.menuDisplayingMode_enum.dontDisplay;
        DoubleTap();
        Assert.False(Shown("Flash"));
        // After dontDisplay, switchDisplayMenu changes the mode so that a single release shows the
        // menu again.
        AndroidFlashFocusMenu_doubleClick.switchDisplayMenu();
        Player.MouseUp(new Vector3(640, 500, 0));
        Player.Frame();
        Assert.True(Shown("Flash"));

        // A resume turns back on a torch that was on before the pause, even if it was switched off
        // in between. After a resume while the camera refuses, a later resume leaves the torch
        // off.
        CameraDevice.Instance.SetFlashTorchMode(false);
        Player.Pause(true);
        Player.Pause(false);
        Assert.True(CameraDevice.Instance.torch);
        CameraDevice.Instance.SetFlashTorchMode(false);
        CameraDevice.Instance.refuses = true;
        Player.Pause(false);
        CameraDevice.Instance.refuses = false;
        Player.Pause(false);
        Assert.False(CameraDevice.Instance.torch);

        Card("10x15_carte_postale_atelier_HD");
        // The Santa Claus button moves the static choice from pereNoel1 to pereNoel2.
        AndroidFlashFocusMenu_doubleClick.SantaClaus = AndroidFlashFocusMenu_doubleClick.PereNoelVisible_enum.pereNoel1;
        Player.Frame();
        Player.Click("Changer de\nPère Noël");
        Player.Frame();
        Assert.Equal(AndroidFlashFocusMenu_doubleClick.PereNoelVisible_enum.pereNoel2, AndroidFlashFocusMenu_doubleClick.SantaClaus);
    }

    [Fact]
    public void J31_ActivationPereNoel()
    {
        new GameObject("menu").AddComponent<AndroidFlashFocusMenu_doubleClick>();
        // Each activator switches the renderer on its own object from the static SantaClaus
        // choice. Setting enable2ndSantaClaus to false hides the second one even while it is
        // chosen.
        Renderer first = new GameObject("pereNoel1", typeof(MeshRenderer), typeof(activation_pereNoel1)).renderer;
        Renderer second = new GameObject("pereNoel2", typeof(MeshRenderer), typeof(activation_pereNoel2)).renderer;
        Card("10x15_carte_postale_atelier_HD");
        Player.Frame();
        Assert.True(first.enabled);
        Assert.False(second.enabled);

        AndroidFlashFocusMenu_doubleClick.SantaClaus = AndroidFlashFocusMenu_doubleClick.PereNoelVisible_enum.pereNoel2;
        Player.Frame();
        Assert.False(first.enabled);
        Assert.True(second.enabled);
        AndroidFlashFocusMenu_doubleClick.enable2ndSantaClaus = false;
        Player.Frame();
        Assert.False(second.enabled);
    }

    [Fact]
    public void J32_NextAnimationText()
    {
        TextMesh mesh = new GameObject("next_text", typeof(TextMesh)).GetComponent<TextMesh>();
        mesh.gameObject.AddComponent<next_animationText>().Text = "Go!";
        List<string> texts = new List<string>();
        List<float> times = new List<float>();
        // Over 100 frames, each distinct text is recorded with its time. The text types one
        // character at a time about 0.2 s apart, holds about 1 s once complete, then clears and
        // starts again.
        for (int i = 0; i < 100; i++)
        {
            Player.Frame();
            if (texts.Count == 0 || texts[texts.Count - 1] != mesh.text)
            {
                texts.Add(mesh.text);
                times.Add(Time.time);
            }
        }
        Assert.Equal(new[] { "", "G", "Go", "Go!", "", "G" }, texts);
        Assert.InRange(times[2] - times[1], 0.19f, 0.23f);
        Assert.InRange(times[4] - times[3], 0.99f, 1.03f);

        // Deactivated during a wait, then active again: the typing goes on.
        mesh.gameObject.SetActive(false);
        mesh.gameObject.SetActive(true);
        string shown = mesh.text;
        // 0.3 s is longer than one typing step, so if typing has resumed the text must change.
        Run(0.3f);
        Assert.NotEqual(shown, mesh.text);
    }
}
