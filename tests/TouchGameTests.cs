/*
 * Runs the marker-tracking games and touch dispatch end to end. Helpers build a character
 * hierarchy with a tappable Cube, rows of inactive spots, and a lookup of drawn GUI text. Each
 * test then advances frames and checks what is drawn, logged, written to disk or changed on
 * objects. The randomCharacter tests give both game versions these objects and a tracked card,
 * then play through taps, lost tracking and the end screen with its buttons. The other tests cover
 * marker detection, the detector's singleton Instance, onTouchAction_FOR_CAMERA's choice of
 * components and hit depth, and the effect of tapping a character.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class TouchGameTests : Scene
{
    /// <summary>
    /// Builds the layout that the character tap works on: three mesh parts, a particle system under
    /// corps_perso, and a Cube at the character's origin carrying the BoxCollider and
    /// onTouchAction_character.
    /// </summary>
    static GameObject Character(string name, Vector3 position)
    {
        GameObject character = new GameObject(name);
        character.transform.position = position;
        foreach (string part in new[] { "bille_oeil_perso", "chapeau_perso", "corps_perso" })
        {
            new GameObject(part, typeof(MeshRenderer)).transform.parent = character.transform;
        }
        new GameObject("particules_clicPersonnage", typeof(ParticleSystem)).transform.parent = character.transform.FindChild("corps_perso");
        GameObject cube = new GameObject("Cube", typeof(BoxCollider), typeof(onTouchAction_character));
        cube.transform.parent = character.transform;
        cube.transform.localPosition = Vector3.zero;
        return character;
    }

    /// <summary>
    /// Makes count inactive spots at height y, spaced 3 apart from x = -6; for example, count 2
    /// gives x = -6 and x = -3.
    /// </summary>
    static List<GameObject> Spots(float y, int count)
    {
        List<GameObject> spots = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            GameObject spot = new GameObject("spot");
            spot.transform.position = new Vector3(-6 + 3 * i, y, 0);
            spot.SetActive(false);
            spots.Add(spot);
        }
        return spots;
    }

    /// <summary>
    /// Returns the full text of the first drawn item whose text starts with the prefix; with no
    /// match, Find returns null and reading text throws.
    /// </summary>
    static string Label(string start)
    {
        return Player.drawn.Find(d => d.text.StartsWith(start)).text;
    }

    [Fact]
    public void J01_RandomCharacter()
    {
        GameObject arCamera = ArCamera();
        arCamera.AddComponent<detectTheCurrentMarkerBeingTracked>();
        randomCharacter game = arCamera.AddComponent<randomCharacter>();
        game.guiskin = GUI.skin;
        // The template sits at y 100, away from the spots, and is cloned into them as
        // personnage(Clone).
        game.characterToInstanciate = Character("personnage", new Vector3(0, 100, 0));
        // The house list gets two spots so that its last spot can be checked; the other lists get
        // one each.
        List<GameObject> spots = Spots(1, 2);
        game.listObjects_inHouse = spots;
        game.listObjects_onTheRoof = Spots(3, 1);
        game.listObjects_throughTheWindow = Spots(-1, 1);
        GameObject window = game.listObjects_throughTheWindow[0];
        game.listObjects_underHouse = Spots(-3, 1);
        TrackableBehaviour card = Card("10x15_carte_postale_marche_HD");
        // No dispatcher is added here, so the game must have put one on the camera.
        onTouchAction_FOR_CAMERA touch = arCamera.GetComponent<onTouchAction_FOR_CAMERA>();

        // The last spot of a list gets characters too.
        for (int i = 0; i < 1000 && spots[1].transform.childCount == 0; i++)
        {
            Player.Frame();
        }
        // The clone's Cube must be registered with the dispatcher for a tap on it to score.
        GameObject cube = spots[1].transform.GetChild(0).FindChild("Cube").gameObject;
        Assert.Equal("personnage(Clone)", cube.transform.parent.name);
        Assert.Contains(touch.objectActionRelation_list, e => e.gameObject == cube);
        Tap(cube);
        Assert.True(Shown("Points : 1"));
        // Substring(16) skips "Temps restant : ", which is 16 characters, leaving the seconds.
        int left = int.Parse(Label("Temps restant : ").Substring(16));
        Run(1);
        Assert.True(Shown("Temps restant : " + (left - 1)));

        // Losing the card for 2 s removes every label; finding it again restarts the timer at 30.
        card.CurrentStatus = TrackableBehaviour.Status.NOT_FOUND;
        Run(2);
        Assert.DoesNotContain(Player.drawn, d => d.kind == "Label");
        card.CurrentStatus = TrackableBehaviour.Status.TRACKED;
        Run(0.1f);
        Assert.True(Shown("Temps restant : 30"));

        // The window's maximum of 1 lets a character appear there; every wave leaves its spots
        // empty, also when two characters of a wave took the same spot.
        bool windowUsed = false;
        // 310 frames of 0.1 s run 31 s, past the 30 s round, and record whether the window spot
        // ever held a character.
        for (int i = 0; i < 310; i++)
        {
            Player.Frame(0.1f);
            windowUsed |= window.transform.childCount > 0;
        }
        Assert.True(windowUsed);
        Assert.All(new[] { spots[0], spots[1], game.listObjects_onTheRoof[0], window, game.listObjects_underHouse[0] }, spot => Assert.Equal(0, spot.transform.childCount));
        Assert.True(Shown("Vous avez fait :\n1 points"));
        Assert.True(Shown("Prochain palier :\n10 points"));
        Assert.True(Shown("Nouveau record !"));
        // The best score is kept in a file under dataPath: one point is a new record, and Scores
        // RAZ writes 0.
        string bestScore = Path.Combine(dataPath, "SoleilDHiver2013_marcheDeNoel_bestPoints.txt");
        Assert.Equal("1", File.ReadAllText(bestScore));
        Player.Click("Scores RAZ");
        Run(0.1f);
        Assert.Equal("0", File.ReadAllText(bestScore));
        Assert.True(Shown("Scores RAZ : OK"));
        // Rejouer starts a new round with points and time reset.
        Player.Click("Rejouer");
        Run(0.1f);
        Assert.True(Shown("Points : 0"));
        Assert.True(Shown("Temps restant : 30"));
    }

    [Fact]
    public void J02_RandomCharacterV1()
    {
        GameObject arCamera = ArCamera();
        arCamera.AddComponent<detectTheCurrentMarkerBeingTracked>();
        randomCharacter_v1 game = arCamera.AddComponent<randomCharacter_v1>();
        game.guiskin = GUI.skin;
        // Version 1 shows and hides the listed characters themselves, each one starting inactive.
        GameObject character = Character("personnage", new Vector3(0, 1, 0));
        character.SetActive(false);
        game.listObjects_inHouse.Add(character);
        GameObject window = Character("fenetre", new Vector3(3, 1, 0));
        window.SetActive(false);
        game.listObjects_throughTheWindow.Add(window);
        TrackableBehaviour card = Card("10x15_carte_postale_marche_HD");
        Run(0.1f);
        // This version's round lasts 60 s.
        Assert.True(Shown("Temps restant : 60"));
        GameObject cube = character.transform.FindChild("Cube").gameObject;
        Assert.Contains(arCamera.GetComponent<onTouchAction_FOR_CAMERA>().objectActionRelation_list, e => e.gameObject == cube);

        // The window's maximum of 1 lets a character appear there.
        for (int i = 0; i < 1000 && !window.activeSelf; i++)
        {
            Player.Frame();
        }
        Assert.True(window.activeSelf);
        // Wait for the house character to appear before tapping it, then for it to be hidden again
        // after scoring.
        for (int i = 0; i < 1000 && !character.activeSelf; i++)
        {
            Player.Frame();
        }
        Tap(cube);
        Assert.True(Shown("Points : 1"));
        for (int i = 0; i < 1000 && character.activeSelf; i++)
        {
            Player.Frame();
        }
        Assert.False(character.activeSelf);

        card.CurrentStatus = TrackableBehaviour.Status.NOT_FOUND;
        Run(2);
        card.CurrentStatus = TrackableBehaviour.Status.TRACKED;
        // Two seconds without the card and three with it must leave 56 to 58 s showing.
        Run(3);
        Assert.InRange(int.Parse(Label("Temps restant : ").Substring(16)), 56, 58);

        // Run 61 s, past the end of the 60 s round.
        Run(61, 0.1f);
        Assert.True(Shown("Vous avez fait :\n1 points"));
        Assert.True(Shown("J'y vais ..."));
        Assert.True(Shown("Scores RAZ"));
        // The end screen draws two buttons whose text is interface_button.
        Assert.Equal(2, Player.drawn.FindAll(d => d.kind == "Button" && d.text == "interface_button").Count);
    }

    [Fact]
    public void J03_DetectTheCurrentMarkerBeingTracked()
    {
        detectTheCurrentMarkerBeingTracked detect = new GameObject("detect").AddComponent<detectTheCurrentMarkerBeingTracked>();
        TrackableBehaviour carrousel = Card("10x15_carte_postale_carrousel_HD");
        TrackableBehaviour wheel = Card("10x15_carte_postale_grande_roue_HD");
        // With both cards tracked, single-marker mode reports carrousel, the first card created.
        Player.Frame();
        Assert.True(detect.atLeastOneMarkerTracked);
        Assert.Equal(detectTheCurrentMarkerBeingTracked.markerTrackedList_niceName_enum.carrousel, detect.markerTracked);

        // Multi-marker mode lists every tracked card in creation order.
        detect.getMultiMarkerDetection = true;
        Player.Frame();
        Assert.Equal(new[] { detectTheCurrentMarkerBeingTracked.markerTrackedList_niceName_enum.carrousel, detectTheCurrentMarkerBeingTracked.markerTrackedList_niceName_enum.grande_roue }, detect.markersTrackedList);

        detect.getMultiMarkerDetection = false;
        carrousel.CurrentStatus = TrackableBehaviour.Status.NOT_FOUND;
        // A trackable with an unknown name still counts as tracked but maps to none.
        wheel.TrackableName = "a card of another game";
        Player.Frame();
        Assert.True(detect.atLeastOneMarkerTracked);
        Assert.Equal(detectTheCurrentMarkerBeingTracked.markerTrackedList_niceName_enum.none, detect.markerTracked);
    }

    [Fact]
    public void SingletonInstanceIsTheLatestAwake()
    {
        detectTheCurrentMarkerBeingTracked older = new GameObject("older").AddComponent<detectTheCurrentMarkerBeingTracked>();
        detectTheCurrentMarkerBeingTracked newer = new GameObject("newer").AddComponent<detectTheCurrentMarkerBeingTracked>();
        // Instance follows the latest Awake; destroying an older detector keeps it, and destroying
        // the current component clears it after a frame.
        Assert.Same(newer, detectTheCurrentMarkerBeingTracked.Instance);
        Object.Destroy(older.gameObject);
        Player.Frame();
        Assert.Same(newer, detectTheCurrentMarkerBeingTracked.Instance);
        Object.Destroy(newer);
        Player.Frame();
        Assert.Null(detectTheCurrentMarkerBeingTracked.Instance);
    }

    [Fact]
    public void J04_OnTouchActionForCamera()
    {
        onTouchAction_FOR_CAMERA touch = ArCamera().AddComponent<onTouchAction_FOR_CAMERA>();
        GameObject listed = new GameObject("listed");
        onTouchAction_forURLorURI active = listed.AddComponent<onTouchAction_forURLorURI>();
        active.URL = "active";
        onTouchAction_forURLorURI disabled = listed.AddComponent<onTouchAction_forURLorURI>();
        disabled.URL = "disabled";
        disabled.enabled = false;
        GameObject body = new GameObject("body", typeof(Rigidbody));
        body.rigidbody.useGravity = false;
        listed.AddComponent<onTouchAction_motionAnimation>().target = body;
        // The listed object has no collider, so a tap on its child at x 3 has to reach the listed
        // entry's components.
        GameObject child = new GameObject("child", typeof(BoxCollider));
        child.transform.parent = listed.transform;
        child.transform.position = new Vector3(3, 0, 0);
        onTouchAction_FOR_CAMERA.objectActionRelationship_class entry = new onTouchAction_FOR_CAMERA.objectActionRelationship_class { gameObject = listed };
        touch.objectActionRelation_list.Add(entry);
        Player.Frame();

        // Default mode runs only enabled components: the active URL opens, the disabled one does
        // not, and the body spins about y.
        Tap(child);
        Assert.Contains("OpenURL active", Player.log);
        Assert.DoesNotContain("OpenURL disabled", Player.log);
        Assert.True(body.rigidbody.angularVelocity.y > 0);

        // allScripts also runs disabled components.
        entry.thingToRun = onTouchAction_FOR_CAMERA.thingToRun_enum.allScripts;
        Tap(child);
        Assert.Contains("OpenURL disabled", Player.log);

        // namesScript runs only the class named in classToRun, so no URL opens and the spin grows.
        entry.thingToRun = onTouchAction_FOR_CAMERA.thingToRun_enum.namesScript;
        entry.classToRun = "onTouchAction_motionAnimation";
        Player.log.Clear();
        float spin = body.rigidbody.angularVelocity.y;
        Tap(child);
        Assert.DoesNotContain(Player.log, line => line.StartsWith("OpenURL"));
        Assert.True(body.rigidbody.angularVelocity.y > spin);

        touch.objectActionRelation_list.Clear();
        // far is placed at z 5 and near at z 0; by default the tap reaches every hit, and the log
        // lists near first.
        Touchable(touch, "far", new Vector3(0, 0, 5)).AddComponent<onTouchAction_forURLorURI>().URL = "far";
        Touchable(touch, "near", new Vector3(0, 0, 0)).AddComponent<onTouchAction_forURLorURI>().URL = "near";
        Player.Frame();
        Player.log.Clear();
        Tap(GameObject.Find("near"));
        Assert.Equal(new[] { "OpenURL near", "OpenURL far" }, Player.log);
        // onlyTheFirst stops after the first hit.
        touch.depthSearch = onTouchAction_FOR_CAMERA.raycastDepthSearch_enum.onlyTheFirst;
        Player.log.Clear();
        Tap(GameObject.Find("near"));
        Assert.Equal(new[] { "OpenURL near" }, Player.log);
    }

    [Fact]
    public void J05_OnTouchActionCharacter()
    {
        onTouchAction_FOR_CAMERA touch = ArCamera().AddComponent<onTouchAction_FOR_CAMERA>();
        GameObject character = Character("personnage", Vector3.zero);
        GameObject cube = character.transform.FindChild("Cube").gameObject;
        touch.objectActionRelation_list.Add(new onTouchAction_FOR_CAMERA.objectActionRelationship_class { gameObject = cube });
        ParticleSystem particles = character.transform.FindChild("corps_perso").FindChild("particules_clicPersonnage").GetComponent<ParticleSystem>();
        // A 0.5 s lifetime limits how long the click particles play.
        particles.startLifetime = 0.5f;
        Player.Frame();

        Tap(cube);
        // points is static on randomCharacter, so the tap scores even though no randomCharacter
        // component exists in this test.
        Assert.Equal(1, randomCharacter.points);
        // The tap hides all three mesh parts and starts the particles.
        foreach (string part in new[] { "bille_oeil_perso", "chapeau_perso", "corps_perso" })
        {
            Assert.False(character.transform.FindChild(part).GetComponent<MeshRenderer>().enabled);
        }
        Assert.True(particles.isPlaying);
        Run(0.5f);
        Assert.False(particles.isPlaying);
    }
}
