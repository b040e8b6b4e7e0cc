// Small working replacement of the ScreenshotManager plug-in, written from its callers: saves captures in an album folder under persistentDataPath instead of the phone's gallery.
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class ScreenshotManager
{
    /// <summary>Raised when a save asked for the callback has written its file.</summary>
    public static event Action ScreenshotFinishedSaving;

    public string screenshotFilePath;
    public string albumName;
    public bool photoSaved;

    /// <summary>At the end of the frame, captures the screen into a new file of the album folder.</summary>
    public IEnumerator Save(string fileName, string albumName, bool callback)
    {
        photoSaved = false;
        yield return new WaitForEndOfFrame();
        string folder = Path.Combine(Application.persistentDataPath, albumName);
        Directory.CreateDirectory(folder);
        string path;
        int number = 0;
        do
        {
            path = Path.Combine(folder, fileName + "_" + number++ + ".png");
        }
        while (File.Exists(path));
        Application.CaptureScreenshot(path);
        screenshotFilePath = path;
        this.albumName = albumName;
        photoSaved = true;
        if (callback && ScreenshotFinishedSaving != null)
        {
            ScreenshotFinishedSaving();
        }
    }
}
