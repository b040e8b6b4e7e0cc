/*
 * Tests the physics and input-driven components. They cover start-up spins, sliders that turn
 * their travel into a rigidbody's angular velocity, object dragging, sliding and rotation by
 * mouse, billboard facing, render-queue setup, gravity switching while a marker is tracked, and
 * vibration on impact. Bodies are built with gravity off, so only the component under test moves
 * them. Mouse input goes through Player, with a camera from Scene.ArCamera at (0, 0, -10), and
 * vectors are compared with the Near tolerance.
 */
using UnityEngine;
using Xunit;

public class PhysicsTests : Scene
{
    /// <summary>
    /// Gravity is off, so velocities read after a frame come from the component alone.
    /// </summary>
    static GameObject Body(string name)
    {
        GameObject body = new GameObject(name, typeof(Rigidbody));
        body.rigidbody.useGravity = false;
        return body;
    }

    /// <summary>Press on the object, then drag by the offset in pixels, one frame each.</summary>
    static Vector3 PressAndDrag(GameObject target, float dx, float dy = 0)
    {
        // Pressing at the object's screen point makes the press hit its collider. The final mouse
        // position is returned so the caller can release or move on from it.
        Vector3 pressed = Camera.main.WorldToScreenPoint(target.transform.position);
        Player.MouseDown(pressed);
        Player.Frame();
        Vector3 moved = new Vector3(pressed.x + dx, pressed.y + dy, 0);
        Player.MouseMove(moved);
        Player.Frame();
        return moved;
    }

    [Fact]
    public void J16_StartSpin()
    {
        GameObject carrousel = Body("carrousel");
        carrousel.transform.localEulerAngles = new Vector3(90, 0, 0);
        carrousel.AddComponent<animation_carrouselDemarrage>();
        GameObject wheel = Body("grande_roue");
        wheel.rigidbody.velocity = new Vector3(1, 0, 0);
        wheel.rigidbody.angularVelocity = new Vector3(0, 0, 3);
        wheel.AddComponent<animation_rotationAuDemarrage>().startPower = 20;
        Player.Frame();

        // After one 0.02 s frame, the carrousel spins at 50 * 0.02 about its own up axis. The
        // wheel's linear velocity is cleared, and its angular velocity becomes startPower 20 *
        // 0.02 on y, with the earlier z spin gone.
        Near(carrousel.transform.up * (50 * 0.02f), carrousel.rigidbody.angularVelocity);
        Near(Vector3.zero, wheel.rigidbody.velocity);
        Near(new Vector3(0, 20 * 0.02f, 0), wheel.rigidbody.angularVelocity);
    }

    [Fact]
    public void J17_CarrouselSliderEffect()
    {
        ArCamera();
        GameObject slider = new GameObject("carrousel_slider", typeof(BoxCollider));
        GameObject carrousel = Body("carrousel");
        carrousel_sliderEffect effect = slider.AddComponent<carrousel_sliderEffect>();
        effect.target = carrousel;
        Player.Frame();

        // A 0.05 px drag moves the slider 0.005 along its local z and sets a spin of -5 on y.
        Vector3 mouse = PressAndDrag(slider, 0.05f);
        Near(new Vector3(0, 0, 0.005f), slider.transform.localPosition, 0.001f);
        Near(new Vector3(0, -5, 0), carrousel.rigidbody.angularVelocity, 0.1f);
        // Held for 1 s at the end of the slider: the spin stays at the cap.
        Player.MouseMove(new Vector3(mouse.x + 10, mouse.y, 0));
        Run(1);
        Near(new Vector3(0, 0, 0.3f), slider.transform.localPosition);
        Near(new Vector3(0, -7, 0), carrousel.rigidbody.angularVelocity);
        Player.MouseUp(new Vector3(mouse.x + 10, mouse.y, 0));
        Run(3);
        Near(new Vector3(0.07964759f, -0.05104715f, 0f), slider.transform.localPosition);

        // With a null target, the component only logs a warning naming itself and its object.
        effect.target = null;
        Player.Frame();
        Assert.Contains("Warning: target parameter not specified - component: carrousel_sliderEffect, object: carrousel_slider", Player.log);

        // On the carrousel itself, a fast drag gives the full torque.
        carrousel.transform.position = new Vector3(3, 0, 0);
        carrousel.AddComponent<BoxCollider>();
        // The carrousel becomes its own slider: a collider to press on and a component targeting
        // itself.
        carrousel.AddComponent<carrousel_sliderEffect>().target = carrousel;
        carrousel.rigidbody.angularVelocity = Vector3.zero;
        PressAndDrag(carrousel, 20);
        Near(new Vector3(0, -7, 0), carrousel.rigidbody.angularVelocity, 0.1f);
    }

    [Fact]
    public void ConvertRangeMapsLinearlyAndLeavesOutOfRangeValues()
    {
        carrousel_sliderEffect effect = new GameObject("slider").AddComponent<carrousel_sliderEffect>();
        // 0.15 lies 3/4 of the way through [-0.3, 0.3], so it maps to -300 + 0.75 * 600 = 150. 0.5
        // lies outside and comes back unchanged, and so does 0.1 when the source range is given as
        // 0.3 to -0.3.
        Assert.Equal(150, effect.ConvertRange(0.15f, -0.3f, 0.3f, -300, 300), 3);
        Assert.Equal(0.5f, effect.ConvertRange(0.5f, -0.3f, 0.3f, -300, 300));
        Assert.Equal(0.1f, effect.ConvertRange(0.1f, 0.3f, -0.3f, -300, 300));
        // Ranges that start at zero, or lie above it.
        Assert.Equal(150, effect.ConvertRange(0.15f, 0, 0.3f, 0, 300), 3);
        // 2 is halfway through [1, 3], so it maps to halfway through [10, 20], which is 15.
        Assert.Equal(15, effect.ConvertRange(2, 1, 3, 10, 20), 3);
    }

    [Fact]
    public void J18_GrandeRoueSliderEffect()
    {
        ArCamera();
        GameObject mount = new GameObject("support");
        // The mount sits at y -8 and the wheel at local (0, 8, 0), which places the wheel at the
        // world origin in front of the camera.
        mount.transform.position = new Vector3(0, -8, 0);
        GameObject wheel = Body("grande_roue");
        wheel.AddComponent<BoxCollider>();
        wheel.transform.parent = mount.transform;
        wheel.transform.localPosition = new Vector3(0, 8, 0);
        // A slider under a frame with an offset, its range starting at zero.
        GameObject frame = new GameObject("frame");
        frame.transform.position = new Vector3(3, 0, 5);
        GameObject slider = new GameObject("slider", typeof(BoxCollider));
        slider.transform.parent = frame.transform;
        slider.transform.localPosition = new Vector3(0, 0, -5);
        grandeRoue_sliderEffect effect = slider.AddComponent<grandeRoue_sliderEffect>();
        effect.target = wheel;
        effect.sliderTranslationAxis = grandeRoue_sliderEffect.axis_type.x;
        // The slider's range 0 to 0.3 along x maps to 0 to 300 about the wheel's z axis.
        effect.sliderBoundaries = new Vector2(0, 0.3f);
        effect.targetRotationAxis = grandeRoue_sliderEffect.axis_type.z;
        effect.targetBoundaries = new Vector2(0, 300);
        Player.Frame();

        Vector3 mouse = PressAndDrag(slider, 0.05f);
        // The drag moves the slider 0.005 on its local x while its local z stays at -5 despite the
        // frame's offset, and the wheel spins at -5 on z.
        Near(new Vector3(0.005f, 0, -5), slider.transform.localPosition, 0.001f);
        Near(new Vector3(0, 0, -5), wheel.rigidbody.angularVelocity, 0.1f);
        Player.MouseUp(mouse);
        Run(3);
        // After release and 3 s of frames, the slider is back at its local start.
        Near(new Vector3(0, 0, -5), slider.transform.localPosition);

        // On the wheel itself: it stays on its mount, and a fast drag gives the full torque.
        grandeRoue_sliderEffect spin = wheel.AddComponent<grandeRoue_sliderEffect>();
        spin.target = wheel;
        spin.targetRotationAxis = grandeRoue_sliderEffect.axis_type.z;
        spin.targetBoundaries = new Vector2(100, 300);
        // The wheel is pushed to local y 7, and the next frame puts it back at 8.
        wheel.transform.localPosition = new Vector3(0, 7, 0);
        Player.Frame();
        Near(new Vector3(0, 8, 0), wheel.transform.localPosition);
        wheel.rigidbody.angularVelocity = Vector3.zero;
        PressAndDrag(wheel, 20);
        // A 20 px drag gives -7 on z, the same cap the carrousel reaches.
        Near(new Vector3(0, 0, -7), wheel.rigidbody.angularVelocity, 0.1f);
    }

    [Fact]
    public void J19_DragObjects()
    {
        new GameObject("debug").AddComponent<devtools>();
        ArCamera();
        GameObject table = new GameObject("table");
        // The table is rotated -90 on x. The dragged box is expected to follow the mouse at screen
        // depth 10, its distance from the camera.
        table.transform.localEulerAngles = new Vector3(-90, 0, 0);
        table.AddComponent<DragObjects>();
        GameObject box = new GameObject("box", typeof(BoxCollider));
        Player.Frame();

        Vector3 mouse = PressAndDrag(box, 100, 50);
        Vector3 seen = Camera.main.WorldToScreenPoint(box.transform.position);
        Near(new Vector3(mouse.x, mouse.y, 10), seen);
        Assert.Contains("object touched : box", DebugText());
        // After release, moving the mouse to the corner leaves the box where it was dropped.
        Player.MouseUp(mouse);
        Player.Frame();
        Player.MouseMove(new Vector3(0, 0, 0));
        Player.Frame();
        Near(seen, Camera.main.WorldToScreenPoint(box.transform.position));
    }

    [Fact]
    public void J20_Slide()
    {
        GameObject teapot = new GameObject("teapot");
        teapot.transform.position = new Vector3(0, 1, 0);
        slide slider = new GameObject("slide").AddComponent<slide>();
        Player.Frame();

        Player.MouseDown(new Vector3(100, 100, 0));
        Player.Frame();
        Player.MouseMove(new Vector3(90, 95, 0));
        Player.Frame();
        // The first step, (-10, -5) in screen pixels, moves the teapot by +10 on x and +5 on z,
        // and y stays at 1.
        Near(new Vector3(10, 1, 5), teapot.transform.position);
        slider.speedRatio = 2;
        Player.MouseMove(new Vector3(103, 104, 0));
        Player.Frame();
        Near(new Vector3(-9, 1, -16), teapot.transform.position);
        Player.MouseUp(new Vector3(103, 104, 0));
        Player.Frame();

        // In Anim mode, a 10 px horizontal move turns the teapot 10 degrees about x.
        Player.Click("Anim");
        Player.Frame();
        Vector3 mouse = Input.mousePosition;
        Player.MouseMove(new Vector3(mouse.x + 10, mouse.y, 0));
        Player.Frame();
        Near(new Vector3(10, 0, 0), teapot.transform.localEulerAngles);
    }

    [Fact]
    public void J21_LookAt()
    {
        GameObject billboard = new GameObject("billboard");
        billboard.transform.localEulerAngles = new Vector3(10, 20, 30);
        billboard.AddComponent<lookAt>();
        Player.Frame();
        // One frame turns the billboard from (10, 20, 30) to (270, 0, 0).
        Near(new Vector3(270, 0, 0), billboard.transform.localEulerAngles);
    }

    [Fact]
    public void J22_DepthMaskSetRenderQueue()
    {
        Material shared = new Material();
        GameObject mask = new GameObject("mask", typeof(MeshRenderer));
        mask.renderer.materials = new[] { shared, new Material() };
        GameObject other = new GameObject("other", typeof(MeshRenderer));
        other.renderer.materials = new[] { shared };
        // The component is added after the materials are assigned. Only the mask's first material
        // gets queue 3000, while its second material and the other renderer's material stay at
        // 2000.
        mask.AddComponent<DepthMask_SetRenderQueue>();
        Assert.Equal(3000, mask.renderer.materials[0].renderQueue);
        Assert.Equal(2000, mask.renderer.materials[1].renderQueue);
        Assert.Equal(2000, other.renderer.materials[0].renderQueue);
    }

    [Fact]
    public void J23_ChangeGravityForSpecifiedMarker()
    {
        GameObject wheel = new GameObject("grande_roue");
        Rigidbody[] cabins = new Rigidbody[2];
        for (int i = 0; i < cabins.Length; i++)
        {
            GameObject nacelle = new GameObject("nacelle");
            nacelle.transform.parent = wheel.transform;
            cabins[i] = Body("cabin").rigidbody;
            cabins[i].transform.parent = nacelle.transform;
            cabins[i].isKinematic = true;
        }
        // The tracked card is the grande_roue postcard that markerToTrack names. The scene has no
        // detectTheCurrentMarkerBeingTracked component, so a warning is logged, yet gravity still
        // changes.
        wheel.AddComponent<changeGravity_forSpecifiedMarker>().markerToTrack = detectTheCurrentMarkerBeingTracked.markerTrackedList_niceName_enum.grande_roue;
        TrackableBehaviour card = Card("10x15_carte_postale_grande_roue_HD");
        Player.Frame();
        // With the device turned LandscapeLeft, gravity becomes (-9.8, 0, 0), the screen is held
        // in Portrait, and every cabin becomes a non-kinematic body using gravity.
        Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
        Run(0.1f);

        Assert.Contains(Player.log, line => line.StartsWith("Warning: You must add the component \"detectTheCurrentMarkerBeingTracked\""));
        Assert.Equal(new Vector3(-9.8f, 0, 0), Physics.gravity);
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
        Assert.All(cabins, cabin => Assert.True(!cabin.isKinematic && cabin.useGravity));

        // Losing the card restores gravity to (0, -9.81, 0) and makes each cabin kinematic again,
        // back at its nacelle's origin.
        card.CurrentStatus = TrackableBehaviour.Status.NOT_FOUND;
        Run(0.1f);
        Assert.Equal(new Vector3(0, -9.81f, 0), Physics.gravity);
        Assert.All(cabins, cabin => Assert.True(cabin.isKinematic && cabin.transform.localPosition.magnitude == 0));
    }

    [Fact]
    public void J24_VibrationOnCollision()
    {
        new GameObject("ground", typeof(BoxCollider), typeof(vibrationOnCollision));
        GameObject ball = new GameObject("ball", typeof(BoxCollider), typeof(Rigidbody));
        // The ball starts 3 above the ground. No Vibrate is logged in the first 0.5 s, and exactly
        // one is logged by 1 s.
        ball.transform.position = new Vector3(0, 3, 0);
        Run(0.5f);
        Assert.DoesNotContain("Vibrate", Player.log);
        Run(0.5f);
        Assert.Single(Player.log, "Vibrate");
    }
}
