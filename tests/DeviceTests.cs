/*
 * Drives three device-facing components through the simulated Player and checks what they leave
 * behind: screenshot PNG files and the file URLs they open, a gallery capture with its shutter
 * sound and timed messages, and sensor readings in the devtools text. Each test adds components to
 * fresh GameObjects, steps frames with Player.Frame or Run, clicks buttons by their labels, then
 * reads Player.log, Player.drawn, DebugText() or the files in the per-test dataPath that Scene
 * provides.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class DeviceTests : Scene
{
    /// <summary>
    /// Asserts that exactly one file in the folder matches the pattern, then returns its full path.
    /// It also reads the PNG width field and checks that it is 1280: the width is the big-endian
    /// int at byte 16, just after the 8-byte signature and the IHDR chunk's length and type.
    /// </summary>
    static string Single(string folder, string pattern)
    {
        string file = Assert.Single(Directory.GetFiles(folder, pattern));
        Assert.Equal(1280, System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(File.ReadAllBytes(file).AsSpan(16)));
        return file;
    }

    [Fact]
    public void J33_Screenshot()
    {
        // The working directory is process-wide, so it is saved here and restored before the final
        // asserts. Captures made with "direct" land in appFolder because appFolder becomes the
        // current directory.
        string cwd = Directory.GetCurrentDirectory();
        string appFolder = Directory.CreateDirectory(Path.Combine(dataPath, "app")).FullName;
        Directory.SetCurrentDirectory(appFolder);
        new GameObject("debug").AddComponent<devtools>();
        new GameObject("screenshot").AddComponent<screenshot>();
        Player.Frame();

        Player.Click("Capture Image (thread)");
        Player.Frame();
        // The threaded capture is written under dataPath with a date-time name ending in 0. The
        // component is expected to log an OpenURL for that file at once.
        string thread = Single(dataPath, "screenshot_??-??-????_??-??-??0.png");
        Assert.Contains("OpenURL file://" + thread, Player.log);
        Player.Click("Capture Image (persistentDataPath)");
        Player.Frame();
        Single(dataPath, "screenshot_testScreenshot_*.png");
        Player.Click("Capture Image (direct)");
        Player.Frame();
        // Only the file name is kept, so the later asserts can rebuild its URL from both dataPath
        // and the current directory.
        string direct = Path.GetFileName(Single(appFolder, "screenshot_testScreenshot_*.png"));

        // A second later, "Open folders" opens the last capture, in the current directory.
        System.Threading.Thread.Sleep(1000);
        Player.Click("Open folders");
        // Run(0.04f) advances two frames of 0.02 s, because Scene.Run rounds seconds / deltaTime.
        Run(0.04f);
        string current = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(cwd);
        Assert.Contains("OpenURL file://" + dataPath + "/" + direct, Player.log);
        Assert.Contains("OpenURL file://" + current + "/" + direct, Player.log);
        Assert.Contains("file://" + current + "/" + direct, DebugText());
    }

    [Fact]
    public void J34_ScreenshotToGallery()
    {
        // The clip is given a name so that the "Play shutter" log line can be matched.
        ScreenshotToGallery gallery = new GameObject("gallery").AddComponent<ScreenshotToGallery>();
        gallery.soundForCameraShutter = new AudioClip { name = "shutter" };
        Card("10x15_carte_postale_atelier_HD");
        Player.Frame();
        // With the postcard card tracked, the photo-frame overlay is drawn before any capture.
        Assert.True(Shown("interface_recto_pereNoel_cadre_photo"));

        Player.Click("icon_camera");
        Player.Frame();
        Assert.Contains("Play shutter", Player.log);
        // The capture is saved in a subfolder named after the album.
        Single(Path.Combine(dataPath, "Soleils dHiver 2013"), "*.png");
        Player.Frame();
        Assert.True(Shown("Soleils dHiver 2013_0"));
        Assert.False(Shown("icon_camera"));
        // Run(3) is 150 frames of 0.02 s. After it the thumbnail is gone and the saved message is
        // shown; after 3 s more, no GUIText is drawn.
        Run(3);
        Assert.False(Shown("Soleils dHiver 2013_0"));
        Assert.True(Shown("Capture d'écran sauvegardée dans votre galerie\nsous l'album \"Soleils dHiver 2013\""));
        Run(3);
        Assert.DoesNotContain(Player.drawn, d => d.kind == "GUIText");

        // Destroyed, then replaced by one with no shutter sound: the new one saves and shows its capture.
        UnityEngine.Object.Destroy(gallery.gameObject);
        new GameObject("gallery").AddComponent<ScreenshotToGallery>();
        Player.Frame();
        Player.Click("icon_camera");
        Run(0.04f);
        // The second capture is shown with suffix _1, after the first one's _0, and no error is
        // logged even though no shutter clip is set.
        Assert.True(Shown("Soleils dHiver 2013_1"));
        Assert.DoesNotContain(Player.log, line => line.StartsWith("Error"));
    }

    [Fact]
    public void J35_AccGyroCompasGPS()
    {
        new GameObject("debug").AddComponent<devtools>();
        new GameObject("sensors").AddComponent<accGyroCompasGPS>();
        // Support flags and two acceleration events are set before the first frame. That frame is
        // expected to switch the screen to LandscapeLeft.
        SystemInfo.supportsAccelerometer = true;
        SystemInfo.supportsGyroscope = true;
        Input.accelerationEvents = new[] { new AccelerationEvent { acceleration = new Vector3(0, 0, -1), deltaTime = 0.5f }, new AccelerationEvent { acceleration = new Vector3(2, 0, 0), deltaTime = 0.5f } };
        Player.Frame();
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);

        Player.Click("accelerometer");
        Run(0.04f);
        // The expected (1.0, 0.0, -0.5) equals the deltaTime-weighted sum of the two events:
        // (0,0,-1)*0.5 + (2,0,0)*0.5.
        Assert.Contains("acceleration :                        (1.0, 0.0, -0.5)", DebugText());
        Input.gyro.rotationRate = new Vector3(1, 2, 3);
        Player.Click("gyroscope");
        Run(0.04f);
        Assert.True(Input.gyro.enabled);
        Assert.Contains("gyro values :                         (1.0, 2.0, 3.0)", DebugText());

        Input.compass.magneticHeading = 90;
        Player.Click("compass");
        Run(0.04f);
        // Setting a heading alone shows nothing; the heading line appears only after
        // compass.timestamp changes.
        Assert.DoesNotContain("compas magneticHeading", DebugText());
        Input.compass.timestamp = 2;
        Player.Frame();
        Assert.Contains("compas magneticHeading  :             90", DebugText());

        Input.location.lastData = new LocationInfo { latitude = 45, longitude = 5 };
        Player.Click("GPS");
        Run(0.04f);
        Assert.Equal(LocationServiceStatus.Running, Input.location.status);
        Assert.Contains("GPS latitude  :                       45", DebugText());
        // Quitting is expected to stop the location service that the GPS button started.
        Application.Quit();
        Assert.Equal(LocationServiceStatus.Stopped, Input.location.status);
    }
}
