/*
 * Tests the touch-triggered and frame-driven behaviours in a simulated scene. Each test builds
 * game objects, wires up the component under test and lets one Player.Frame run start-up. It then
 * taps, advances time with Run and checks transforms, rigidbodies, object activity or log output.
 * Buttons made through Touchable all go to the onTouchAction_FOR_CAMERA created in the
 * constructor. J12 and J13 also drive the static next_rotationInterface.rotationStatus directly.
 */
using UnityEngine;
using Xunit;

public class TouchActionTests : Scene
{
    /// <summary>
    /// Dispatcher that routes taps to the tapped object's action components; xUnit builds a new
    /// test-class instance per test, so each test gets its own.
    /// </summary>
    readonly onTouchAction_FOR_CAMERA touch;

    public TouchActionTests()
    {
        touch = ArCamera().AddComponent<onTouchAction_FOR_CAMERA>();
    }

    [Fact]
    public void J06_CarrouselSpeed()
    {
        // The devtools object supplies the DebugText read after the tap.
        new GameObject("debug").AddComponent<devtools>();
        GameObject button = Touchable(touch, "button", Vector3.zero);
        onTouchAction_carrouselSpeed speed = button.AddComponent<onTouchAction_carrouselSpeed>();
        GameObject carrousel = new GameObject("carrousel");
        speed.target = carrousel;
        // The timing is a 1 s delay followed by a 2 s motion, so the move ends 3 s after the tap.
        speed.motionDuration = 2;
        speed.delaiBeforeAnim = 1;
        speed.moveTo = new Vector3(4, 5, 6);
        // One frame lets the components start before the first tap.
        Player.Frame();

        Tap(button);
        // An accepted tap must write debug text whose first line is "ok".
        Assert.StartsWith("ok\n", DebugText());
        // At 0.9 s the 1 s delay has not elapsed, so the carrousel must still be at the origin.
        Run(0.9f);
        Near(Vector3.zero, carrousel.transform.position);
        // 0.9 + 2.1 = 3.0 s covers the delay and the whole motion, so the carrousel sits at
        // moveTo.
        Run(2.1f);
        Near(speed.moveTo, carrousel.transform.position);

        speed.delaiBeforeAnim = 0;
        // A rotateBy of 0.25 about y must end as 90 degrees, so the value is a fraction of a full
        // turn; with no delay, 2.1 s covers the motion.
        speed.motionType = onTouchAction_carrouselSpeed.motionType_enum.rotateBy;
        speed.rotateBy = new Vector3(0, 0.25f, 0);
        Tap(button);
        Run(2.1f);
        Near(new Vector3(0, 90, 0), carrousel.transform.localEulerAngles);

        // Own axes: y turned 90 degrees about z is world -x; a second tap while it runs is dropped.
        carrousel.transform.localEulerAngles = new Vector3(0, 0, 90);
        speed.motionType = onTouchAction_carrouselSpeed.motionType_enum.moveBy;
        speed.moveBy = new Vector3(0, 2, 0);
        Tap(button);
        Run(0.5f);
        // This tap lands 0.5 s into the running motion; had it been accepted, x would drop by 4
        // instead of 2.
        Tap(button);
        Run(2.1f);
        // The start point was moveTo, which the rotation left unchanged, and one move of 2 along
        // world -x gives moveTo + (-2, 0, 0).
        Near(speed.moveTo + new Vector3(-2, 0, 0), carrousel.transform.position);

        speed.motionType = onTouchAction_carrouselSpeed.motionType_enum.scaleTo;
        speed.scaleTo = new Vector3(2, 3, 4);
        // scaleTo sets localScale to an absolute value, reached once the 2 s motion ends.
        Tap(button);
        Run(2.1f);
        Near(speed.scaleTo, carrousel.transform.localScale);
    }

    [Fact]
    public void J07_MotionAnimation()
    {
        GameObject button = Touchable(touch, "button", Vector3.zero);
        // The target's Rigidbody holds the spin the taps change; gravity is off so nothing else
        // moves it.
        GameObject carrousel = new GameObject("carrousel", typeof(Rigidbody));
        // Tilting 90 degrees about x makes transform.up differ from world y, so the first check
        // shows the spin axis follows the target's own up.
        carrousel.transform.localEulerAngles = new Vector3(90, 0, 0);
        carrousel.rigidbody.useGravity = false;
        onTouchAction_motionAnimation motion = button.AddComponent<onTouchAction_motionAnimation>();
        motion.target = carrousel;
        Player.Frame();

        Tap(button);
        // One tap adds force * 0.02 along the target's up.
        Near(carrousel.transform.up * (motion.force * 0.02f), carrousel.rigidbody.angularVelocity);
        // Eleven taps in all; the magnitude they leave is pinned at 7 to three decimals.
        for (int i = 0; i < 10; i++)
        {
            Tap(button);
        }
        Assert.Equal(7, carrousel.rigidbody.angularVelocity.magnitude, 3);
        // Twenty seconds of frames must let the spin slow from 7 into the 2 to 3 range.
        Run(20);
        Assert.InRange(carrousel.rigidbody.angularVelocity.magnitude, 2, 3);

        // A kinematic body must not be pushed: the tap leaves the angular velocity as it was.
        carrousel.rigidbody.isKinematic = true;
        Vector3 spin = carrousel.rigidbody.angularVelocity;
        Tap(button);
        Assert.Equal(spin, carrousel.rigidbody.angularVelocity);
    }

    [Fact]
    public void J08_ForURLorURI()
    {
        GameObject link = new GameObject("link");
        // The link is registered by hand rather than through Touchable, so it starts without a
        // collider.
        touch.objectActionRelation_list.Add(new onTouchAction_FOR_CAMERA.objectActionRelationship_class { gameObject = link });
        onTouchAction_forURLorURI url = link.AddComponent<onTouchAction_forURLorURI>();
        url.URL = "http://www.studio.example/";
        Player.Frame();
        // One frame must have added the BoxCollider that the taps hit.
        Assert.NotNull(link.GetComponent<BoxCollider>());

        Tap(link);
        Assert.Contains("OpenURL http://www.studio.example/", Player.log);
        url.type = onTouchAction_forURLorURI.URL_URI_enum.URI;
        url.URI_complement = "0123456789";
        Tap(link);
        Assert.Contains("OpenURL tel://0123456789", Player.log);
        // The mailto subtype adds mailto: with no slashes.
        url.URI_subType = onTouchAction_forURLorURI.URI_subTypes_enum.mailto;
        url.URI_complement = "contact@studio.example";
        Tap(link);
        Assert.Contains("OpenURL mailto:contact@studio.example", Player.log);
        // The application subtype passes the complement through unchanged as the whole URI.
        url.URI_subType = onTouchAction_forURLorURI.URI_subTypes_enum.application;
        url.URI_complement = "geo:45.19,5.72";
        Tap(link);
        Assert.Contains("OpenURL geo:45.19,5.72", Player.log);
        // An empty complement must open nothing; clearing the log first makes the empty check
        // cover only this tap.
        url.URI_complement = string.Empty;
        Player.log.Clear();
        Tap(link);
        Assert.Empty(Player.log);
    }

    [Fact]
    public void J09_FixObjectInSpace()
    {
        new GameObject("debug").AddComponent<devtools>();
        GameObject button = Touchable(touch, "button", Vector3.zero);
        onTouchAction_fixObjectInSpace fix = button.AddComponent<onTouchAction_fixObjectInSpace>();
        // Two rides are each parented to their own card, placed at (2,3,4) and (2,3,5), and listed
        // with freeFromARMarker false.
        string[] names = { "ride", "carrousel" };
        GameObject[] cards = new GameObject[2], rides = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            cards[i] = new GameObject("card");
            rides[i] = new GameObject(names[i]);
            rides[i].transform.parent = cards[i].transform;
            rides[i].transform.position = new Vector3(2, 3, 4 + i);
            fix.listOfObjectsToFixeInSpace.Add(new onTouchAction_fixObjectInSpace.objectToManage_class { objectToFix = rides[i], freeFromARMarker = false });
        }
        Player.Frame();

        Tap(button);
        // Moving a card after the tap must not move its ride, which shows the ride was detached
        // from the card.
        cards[1].transform.position = new Vector3(5, 0, 0);
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal("tempGroupForFixObjectsInSpace", rides[i].transform.parent.name);
            // While fixed, each ride carries a name suffix ending in _0.
            Assert.Equal(names[i] + "_tempName_objFixedInSpace_0", rides[i].name);
            Near(new Vector3(2, 3, 4 + i), rides[i].transform.position);
        }
        // The button itself must stay without a parent.
        Assert.Null(button.transform.parent);
        // The debug text must contain dataPath.
        Assert.Contains(dataPath, DebugText());
        // A second tap undoes the first, putting each ride back under its own card with its own
        // name.
        Tap(button);
        for (int i = 0; i < 2; i++)
        {
            Assert.Same(cards[i].transform, rides[i].transform.parent);
            Assert.Equal(names[i], rides[i].name);
        }
    }

    [Fact]
    public void J10_SwitchOnForSeconds()
    {
        GameObject nacelle = Touchable(touch, "nacelle", Vector3.zero);
        nacelle.AddComponent<switchOnForSeconds>().secondsToWait = 1;
        // The twin's name is the nacelle's plus an underscore, and it holds a sparkle with the
        // same name; one tap on the nacelle must reach both sparkles.
        GameObject twin = new GameObject("nacelle_");
        GameObject[] sparkles = { new GameObject("Sparkle Rising_Grande roue_nacelles blanches"), new GameObject("Sparkle Rising_Grande roue_nacelles blanches") };
        sparkles[0].transform.parent = nacelle.transform;
        sparkles[1].transform.parent = twin.transform;
        sparkles[0].SetActive(false);
        sparkles[1].SetActive(false);
        Player.Frame();

        Tap(nacelle);
        Assert.True(sparkles[0].activeSelf && sparkles[1].activeSelf);
        // After secondsToWait, 1 s, both sparkles are switched off again.
        Run(1);
        Assert.False(sparkles[0].activeSelf || sparkles[1].activeSelf);
    }

    [Fact]
    public void J11_NextRotationInterface()
    {
        GameObject button = Touchable(touch, "next", Vector3.zero);
        next_rotationInterface next = button.AddComponent<next_rotationInterface>();
        GameObject card = new GameObject("twistPivot", typeof(Rigidbody));
        card.rigidbody.useGravity = false;
        // Nonzero velocities give the post-tap checks meaning: the tap must freeze the body.
        card.rigidbody.velocity = new Vector3(1, 0, 0);
        card.rigidbody.angularVelocity = new Vector3(0, 1, 0);
        next.objectsToRotate.Add(new next_rotationInterface.objectToRotate_class { gameobject = card, statusAfterAnimation = next_rotationInterface.rotationStatus_enum.upsideDown, rotationTarget = new Vector3(0, 0, 180) });
        Player.Frame();

        Tap(button);
        // rotationStatus is a static field shared across components; it reads WIP while the
        // rotation runs.
        Assert.Equal(next_rotationInterface.rotationStatus_enum.WIP, next_rotationInterface.rotationStatus);
        Assert.True(card.rigidbody.isKinematic);
        Assert.Equal(Vector3.zero, card.rigidbody.velocity);
        Assert.Equal(Vector3.zero, card.rigidbody.angularVelocity);
        // 1.64 s covers the rotation, after which the status takes the entry's
        // statusAfterAnimation.
        Run(1.64f);
        Assert.Equal(next_rotationInterface.rotationStatus_enum.upsideDown, next_rotationInterface.rotationStatus);
        // Once the status is upsideDown, a second tap still reports upsideDown immediately.
        Tap(button);
        Assert.Equal(next_rotationInterface.rotationStatus_enum.upsideDown, next_rotationInterface.rotationStatus);
        Run(0.4f);
        // The local angles must settle at the rotationTarget, 180 degrees about z.
        Near(new Vector3(0, 0, 180), card.transform.localEulerAngles);
    }

    [Fact]
    public void J12_StopCountingBecauseRotationInterface()
    {
        // The component copies rotationStatus changes into randomCharacter's static fields, and
        // needs one frame per change to react.
        new GameObject("counting").AddComponent<stopCountingBecauseRotationInterface>();
        Player.Frame();
        next_rotationInterface.rotationStatus = next_rotationInterface.rotationStatus_enum.WIP;
        Player.Frame();
        Assert.True(randomCharacter.stopCounting);

        next_rotationInterface.rotationStatus = next_rotationInterface.rotationStatus_enum.normal;
        Player.Frame();
        // Values set while the status is normal are reset on the next switch to WIP: leftTime
        // becomes 30 and points becomes 0.
        randomCharacter.leftTime = 12;
        randomCharacter.points = 5;
        next_rotationInterface.rotationStatus = next_rotationInterface.rotationStatus_enum.WIP;
        Player.Frame();
        Assert.Equal(30, randomCharacter.leftTime);
        Assert.Equal(0, randomCharacter.points);
        Assert.True(randomCharacter.stopCounting);

        // Going back to normal lets counting resume.
        next_rotationInterface.rotationStatus = next_rotationInterface.rotationStatus_enum.normal;
        Player.Frame();
        Assert.False(randomCharacter.stopCounting);
    }

    [Fact]
    public void J13_ConditionalVisibility()
    {
        new GameObject("detect").AddComponent<detectTheCurrentMarkerBeingTracked>();
        // A card with this name must be reported as grande_roue, the marker that the visibility
        // component watches.
        Card("10x15_carte_postale_grande_roue_HD");
        GameObject wheel = new GameObject("wheel");
        GameObject cabin = new GameObject("cabin", typeof(MeshRenderer));
        GameObject body = new GameObject("body", typeof(Rigidbody));
        body.rigidbody.useGravity = false;
        conditionalVisibility visibility = new GameObject("visibility").AddComponent<conditionalVisibility>();
        visibility.markerToTrack = detectTheCurrentMarkerBeingTracked.markerTrackedList_niceName_enum.grande_roue;
        visibility.objectToControlRotation = wheel;
        visibility.objectToControlVisibility = cabin;
        visibility.objectWithRigidBody_list.Add(body);

        // With the wheel at 180 degrees about z, the cabin is hidden by deactivating it; at 130 it
        // is shown.
        wheel.transform.localEulerAngles = new Vector3(0, 0, 180);
        Player.Frame();
        Assert.False(cabin.activeSelf);
        wheel.transform.localEulerAngles = new Vector3(0, 0, 130);
        Player.Frame();
        Assert.True(cabin.activeSelf);
        // oppositeRange inverts the check, so 100 degrees now hides the cabin.
        visibility.oppositeRange = true;
        wheel.transform.localEulerAngles = new Vector3(0, 0, 100);
        Player.Frame();
        Assert.False(cabin.activeSelf);
        visibility.oppositeRange = false;
        // meshRenderer mode toggles only the renderer: the cabin stays active while hidden at 180,
        // and renders again at 300.
        visibility.visibilityType = conditionalVisibility.visibilityType_enum.meshRenderer;
        wheel.transform.localEulerAngles = new Vector3(0, 0, 180);
        cabin.SetActive(true);
        Player.Frame();
        Assert.False(cabin.renderer.enabled);
        Assert.True(cabin.activeSelf);
        wheel.transform.localEulerAngles = new Vector3(0, 0, 300);
        Player.Frame();
        Assert.True(cabin.renderer.enabled);
        // Watching a marker other than the tracked one hides the cabin whatever the angle.
        visibility.markerToTrack = detectTheCurrentMarkerBeingTracked.markerTrackedList_niceName_enum.carrousel;
        Player.Frame();
        Assert.False(cabin.renderer.enabled);

        // While rotationStatus is WIP, each listed rigidbody turns kinematic; back at normal it is
        // released.
        next_rotationInterface.rotationStatus = next_rotationInterface.rotationStatus_enum.WIP;
        Player.Frame();
        Assert.True(body.rigidbody.isKinematic);
        next_rotationInterface.rotationStatus = next_rotationInterface.rotationStatus_enum.normal;
        Player.Frame();
        Assert.False(body.rigidbody.isKinematic);

        // A missing target is reported as a warning in the log.
        visibility.objectToControlVisibility = null;
        Player.Frame();
        Assert.Contains(Player.log, line => line.StartsWith("Warning: parameters \"objectToControlRotation\" and/or \"objectToControlVisibility\" not given"));
    }

    [Fact]
    public void J14_ChangeAttributes()
    {
        // The character sits under an object named onTheRoof and owns a body with two materials;
        // the checks below read the second material's alpha.
        GameObject roof = new GameObject("onTheRoof");
        GameObject character = new GameObject("personnage");
        character.transform.parent = roof.transform;
        GameObject body = new GameObject("corps_perso", typeof(MeshRenderer));
        body.transform.parent = character.transform;
        body.renderer.materials = new[] { new Material(), new Material() };
        character.AddComponent<changeAttributes>();
        Player.Frame();
        // The first frame switches the character off; the animation starts when it is activated
        // again.
        Assert.False(character.activeSelf);

        character.SetActive(true);
        // Activation sets the second material's alpha to 1 and the scale to zero.
        Assert.Equal(1, body.renderer.materials[1].GetColor("_color").a);
        Assert.Equal(Vector3.zero, character.transform.localScale);
        Run(0.5f);
        // At 0.5 s the scale is already 96 to 98 percent of its 1 s value s, against 50 percent
        // for linear growth, so the growth eases out.
        float half = character.transform.localScale.x;
        Run(0.5f);
        float s = character.transform.localScale.x;
        Assert.InRange(s, 1, 2);
        Assert.InRange(half / s, 0.96f, 0.98f);
        Near(new Vector3(s, s, s), character.transform.localScale);
        // The full size holds for another second, then the character shrinks back to zero within
        // 1.1 s.
        Run(1);
        Near(new Vector3(s, s, s), character.transform.localScale);
        Run(1.1f);
        Near(Vector3.zero, character.transform.localScale);
    }

    [Fact]
    public void J15_AnimationCheval()
    {
        GameObject carrousel = new GameObject("carrousel", typeof(Rigidbody));
        carrousel.rigidbody.useGravity = false;
        // The horse animation runs under a carrousel that carries animation_carrouselDemarrage.
        carrousel.AddComponent<animation_carrouselDemarrage>();
        GameObject horse = new GameObject("cheval");
        horse.transform.parent = carrousel.transform;
        horse.transform.localPosition = new Vector3(3, 2, 0);
        horse.AddComponent<animation_cheval>();
        // top starts at the rest height 2 and bottomAfterTop at the expected peak 17, so each can
        // only move toward the value it tests.
        float top = 2, bottomAfterTop = 17;
        for (int i = 0; i < 250; i++)
        {
            Player.Frame();
            float y = horse.transform.localPosition.y;
            // Only local y may change; x and z stay at 3 and 0.
            Near(new Vector3(3, y, 0), horse.transform.localPosition);
            top = System.Math.Max(top, y);
            // The minimum is tracked only once the peak has passed 16.9, so it measures the return
            // after rising rather than the start height.
            bottomAfterTop = top > 16.9f ? System.Math.Min(bottomAfterTop, y) : bottomAfterTop;
        }
        // Within 250 frames the horse must reach 17 and come back down to within 0.05 of 2.
        Assert.InRange(top, 16.95f, 17.0001f);
        Assert.InRange(bottomAfterTop, 2, 2.05f);
    }
}
