// The host's part, as Unity's Play button does it: builds the catch game's scene, plays about 35 seconds
// tapping each character that appears, and prints what the game shows.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Runs the catch game without a screen for about 35 seconds of game time. Main first builds the
/// scene by hand: a camera at z -10 holds the game's randomCharacter script, whose fields get the
/// character template and four lists of inactive spots, and a card target is already marked
/// TRACKED. It then steps frames with Player.Frame until Time.time reaches 35. In each frame it
/// taps at most one object newly listed by the camera's onTouchAction_FOR_CAMERA, and it prints the
/// labels and buttons from Player.drawn once per whole second.
/// </summary>
static class Program
{
    static void Main()
    {
        Player.Reset();
        GameObject arCamera = new GameObject("ARCamera", typeof(Camera), typeof(detectTheCurrentMarkerBeingTracked));
        arCamera.transform.position = new Vector3(0, 0, -10);
        randomCharacter game = arCamera.AddComponent<randomCharacter>();
        game.guiskin = GUI.skin;
        game.characterToInstanciate = Character();
        game.listObjects_inHouse = Spots("inHouse", 3, 1);
        game.listObjects_onTheRoof = Spots("onTheRoof", 3, 3);
        game.listObjects_throughTheWindow = Spots("throughTheWindow", 2, -1);
        game.listObjects_underHouse = Spots("underHouse", 3, -3);

        TrackableBehaviour card = new GameObject("ImageTarget").AddComponent<TrackableBehaviour>();
        card.TrackableName = "10x15_carte_postale_marche_HD";
        card.CurrentStatus = TrackableBehaviour.Status.TRACKED;

        // Fetched once, but its list is read again on every pass, so entries the game adds later
        // are tapped too.
        onTouchAction_FOR_CAMERA touch = arCamera.GetComponent<onTouchAction_FOR_CAMERA>();
        // Instance ids already tapped, so each object is tapped once even while it stays in the
        // list.
        HashSet<int> tapped = new HashSet<int>();
        // -1 never equals a truncated time, so the first frame always prints.
        int second = -1;
        while (Time.time < 35)
        {
            foreach (onTouchAction_FOR_CAMERA.objectActionRelationship_class entry in touch.objectActionRelation_list)
            {
                // The implicit bool skips entries whose object is null or destroyed, and
                // HashSet.Add returns false for an id seen before.
                if (entry.gameObject && tapped.Add(entry.gameObject.GetInstanceID()))
                {
                    // Queues a release at the object's screen point; as Input notes, mouse events
                    // count from the next frame.
                    Player.MouseUp(Camera.main.WorldToScreenPoint(entry.gameObject.transform.position));
                    // At most one tap per frame, so two characters shown together are tapped in
                    // two successive frames.
                    break;
                }
            }
            Player.Frame();
            // The cast truncates, so 3.98 s counts as 3, and one line comes out per whole second
            // reached however many frames it holds.
            if ((int)Time.time != second)
            {
                second = (int)Time.time;
                Console.WriteLine(second + " s: " + Labels());
            }
        }
        Console.WriteLine("End screen: " + Labels());
        // Reads the file where the game keeps its best score; ReadAllText throws if the game has
        // not written it.
        string file = Path.Combine(Application.persistentDataPath, "SoleilDHiver2013_marcheDeNoel_bestPoints.txt");
        Console.WriteLine("Best score file (" + file + "): " + File.ReadAllText(file));
    }

    static string Labels()
    {
        // Keeps only Label and Button records and turns line breaks into spaces: a label
        // "Score\n3" and a button "Play" give "Score 3 | Play".
        return string.Join(" | ", Player.drawn.FindAll(d => d.kind == "Label" || d.kind == "Button").ConvertAll(d => d.text.Replace("\n", " ")));
    }

    /// <summary>The character as its prefab holds it, out of the camera's view.</summary>
    static GameObject Character()
    {
        GameObject character = new GameObject("personnage");
        // At y 100 it lies far above the spots, which sit between y -3 and 3.
        character.transform.position = new Vector3(0, 100, 0);
        foreach (string part in new[] { "bille_oeil_perso", "chapeau_perso", "corps_perso" })
        {
            // Each part gets its own MeshRenderer and becomes a direct child of the character.
            new GameObject(part, typeof(MeshRenderer)).transform.parent = character.transform;
        }
        // FindChild only sees direct children that already exist, so this line must come after the
        // loop; the particles hang under corps_perso.
        new GameObject("particules_clicPersonnage", typeof(ParticleSystem)).transform.parent = character.transform.FindChild("corps_perso");
        GameObject cube = new GameObject("Cube", typeof(BoxCollider), typeof(onTouchAction_character));
        cube.transform.parent = character.transform;
        // Setting parent keeps the world position, which would leave the cube at world (0,0,0),
        // that is local (0,-100,0); resetting it puts the cube on the character's origin.
        cube.transform.localPosition = Vector3.zero;
        return character;
    }

    /// <summary>A place of the card with its empty spots, side by side at height y.</summary>
    static List<GameObject> Spots(string place, int count, float y)
    {
        GameObject parent = new GameObject(place);
        List<GameObject> spots = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            GameObject spot = new GameObject(place + "_" + i);
            spot.transform.parent = parent.transform;
            // x is shifted by y as well: inHouse (3 spots, y 1) puts its spots at x -5, -2 and 1,
            // and underHouse (y -3) puts them at -9, -6 and -3.
            spot.transform.position = new Vector3(-6 + 3 * i + y, y, 0);
            // Only the spots are deactivated; their parent object stays active.
            spot.SetActive(false);
            spots.Add(spot);
        }
        return spots;
    }
}
