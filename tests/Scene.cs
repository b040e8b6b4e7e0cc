// Shared by the tests: a fresh player and data folder for each test, and the scene pieces several jobs use.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Scene : IDisposable
{
    protected readonly string dataPath = Directory.CreateTempSubdirectory("play").FullName;

    protected Scene()
    {
        Player.Reset();
        Application.persistentDataPath = dataPath;
    }

    public void Dispose()
    {
        Directory.Delete(dataPath, true);
    }

    protected static void Run(float seconds, float deltaTime = 0.02f)
    {
        for (int i = 0; i < Math.Round(seconds / deltaTime); i++)
        {
            Player.Frame(deltaTime);
        }
    }

    /// <summary>Looking along +z from (0, 0, -10).</summary>
    protected static GameObject ArCamera()
    {
        GameObject camera = new GameObject("ARCamera", typeof(Camera));
        camera.transform.position = new Vector3(0, 0, -10);
        return camera;
    }

    /// <summary>The camera sees this printed card.</summary>
    protected static TrackableBehaviour Card(string name)
    {
        TrackableBehaviour card = new GameObject(name).AddComponent<TrackableBehaviour>();
        card.TrackableName = name;
        card.CurrentStatus = TrackableBehaviour.Status.TRACKED;
        return card;
    }

    /// <summary>A touchable object listed in the camera's touch list.</summary>
    protected static GameObject Touchable(onTouchAction_FOR_CAMERA touch, string name, Vector3 position)
    {
        GameObject touchable = new GameObject(name, typeof(BoxCollider));
        touchable.transform.position = position;
        touch.objectActionRelation_list.Add(new onTouchAction_FOR_CAMERA.objectActionRelationship_class { gameObject = touchable });
        return touchable;
    }

    /// <summary>Press and release over the object, one frame each.</summary>
    protected static void Tap(GameObject target)
    {
        Player.MouseUp(Camera.main.WorldToScreenPoint(target.transform.position));
        Player.Frame();
    }

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
    {
        Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + ", got " + actual);
    }

    protected static bool Shown(string text)
    {
        return Player.drawn.Exists(d => d.text == text);
    }

    /// <summary>The text of the devtools window.</summary>
    protected static string DebugText()
    {
        Drawn box = Player.drawn.FindLast(d => d.kind == "Box");
        return box != null ? box.text : null;
    }
}
