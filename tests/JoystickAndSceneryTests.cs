/*
 * Drives the scene through scripted Run steps and checks the on-screen joystick, camera-dependent
 * scenery, ad timing and crate physics. Each test starts from the state the SceneTest base
 * provides and reads results back through Unity components and CrossPlatformInputManager axes. In
 * the joystick test the order of steps matters, because the drag assertions rely on the preceding
 * touch and the final lift returns everything to rest.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class JoystickAndSceneryTests : SceneTest
{
    [Fact]
    public void TheJoystickMovesItsStickWithinRangeAndSetsTheAxes()
    {
        MobileJoystick joystick = Scene.Joystick.GetComponent<MobileJoystick>();
        Animator animator = Scene.Joystick.GetComponent<Animator>();
        List<Vector2> deltas = new List<Vector2>();
        // The listener keeps every value the drag event raises, so the test can read the last one
        // after each step.
        joystick.onDragJoystick.AddListener(deltas.Add);

        Run("lift");
        Assert.False(animator.GetBool("IsActiveJoy"));
        Run("touch", "drag 50 -300");
        Assert.True(animator.GetBool("IsActiveJoy"));
        // The offset (50, -300) gives a stick at (200, 50), which is 100 below the rest point
        // (150, 150). The vertical offset is clamped to 100, so Vertical is -1, while the
        // horizontal 50 gives 0.5.
        Assert.True(joystick.trStick.position == new Vector3(200, 50, 0));
        Assert.Equal(0.5f, CrossPlatformInputManager.GetAxis("Horizontal"), 4);
        Assert.Equal(-1f, CrossPlatformInputManager.GetAxis("Vertical"), 4);
        Run("drag -400 30");
        // The offset (-400, 30) gives (50, 180). Only x is clamped, and y keeps its 30, so the
        // axes are (-1, 0.3). The stick is therefore limited on each axis separately, not to a
        // circle.
        Assert.True(joystick.trStick.position == new Vector3(50, 180, 0));
        Assert.Equal(-1f, CrossPlatformInputManager.GetAxis("Horizontal"), 4);
        Assert.Equal(0.3f, CrossPlatformInputManager.GetAxis("Vertical"), 4);
        Assert.True(deltas[deltas.Count - 1] == new Vector2(1, 0.3f));

        Run("lift");
        Assert.False(animator.GetBool("IsActiveJoy"));
        // Lifting the finger snaps the stick back to its rest point, zeroes both axes and raises a
        // zero delta.
        Assert.True(joystick.trStick.position == new Vector3(150, 150, 0));
        Assert.Equal(0f, CrossPlatformInputManager.GetAxis("Horizontal"));
        Assert.Equal(0f, CrossPlatformInputManager.GetAxis("Vertical"));
        Assert.True(deltas[deltas.Count - 1] == Vector2.zero);
    }

    [Fact]
    public void TheTorchHidesFarFromTheCamera()
    {
        // The waits give the scenery time to react to the new camera position. At x = 60 the torch
        // is switched off, and close to the origin it is on again.
        Run("camera 60 0 0", "wait 3");
        Assert.False(Scene.Torch.activeSelf);
        Run("camera 0 2 -4", "wait 3");
        Assert.True(Scene.Torch.activeSelf);
    }

    [Fact]
    public void TheWaterFollowsTheCamerasGridCell()
    {
        Run("camera 250 3 -50", "wait 3");
        // With the camera at (250, 3, -50) the water lands on (200, -0.2, 0). Its x and z move to
        // a grid position, while its height does not follow the camera.
        Assert.True(Scene.Water.transform.position == new Vector3(200, -0.2f, 0));
    }

    [Fact]
    public void AdsStartAfterHalfAMinuteThenComeEveryTenSeconds()
    {
        Assert.Equal("YOUR_GAME_ID", Advertisement.gameId);
        Assert.Equal(0, Advertisement.shownCount);
        // No ad is shown before the 31-second wait. One ad appears after it, and a second follows
        // 10 seconds later.
        Run("wait 31");
        Assert.Equal(1, Advertisement.shownCount);
        Run("wait 10");
        Assert.Equal(2, Advertisement.shownCount);
    }

    [Fact]
    public void TheCrateSwitchesItsPhysicsOnPickUpAndDrop()
    {
        Rigidbody body = Scene.Crate.GetComponent<Rigidbody>();
        Collider box = Scene.Crate.GetComponent<Collider>();
        GameObject trigger = Scene.Crate.transform.Find("CrateTrigger").gameObject;
        Run("send Crate PickUp");
        Assert.True(body.isKinematic);
        Assert.False(box.enabled);
        Assert.False(trigger.activeSelf);

        // The crate is parented to the player by hand, so the Drop assertion can show that
        // dropping detaches it again.
        Scene.Crate.transform.SetParent(Scene.Player.transform);
        Run("send Crate Drop");
        Assert.Null(Scene.Crate.transform.parent);
        Assert.False(body.isKinematic);
        Assert.True(box.enabled);
        Assert.True(trigger.activeSelf);
    }
}
