/*
 * Plays scripted input against the player character and checks movement, jumping, falling, ledge
 * and wall climbing, ground detection, corner detection and item visibility. Most tests read the
 * character's state through the Player property, which fetches its DataTPC, and compare positions
 * with a tolerance. The timing between steps carries meaning, since several assertions check the
 * state at a precise moment of an animation. The static helpers DetectCorner and GetVisibleItems
 * are also called directly, with hand-placed transforms.
 */
using System.Linq;
using System.Reflection;
using TPC_Animator;
using TPC_Controller;
using UnityEngine;
using Xunit;

public class MovingTests : SceneTest
{
    DataTPC Player { get { return Program.Data(Scene.Player); } }

    /// <summary>
    /// The comparison is inclusive, so a difference equal to the tolerance still counts as near.
    /// </summary>
    static bool Near(float expected, float actual, float tolerance) { return Mathf.Abs(expected - actual) <= tolerance; }

    [Fact]
    public void JoystickWalksTheClipSpeedTurningToTheCameraForwardAndFire3HalvesIt()
    {
        Transform player = Scene.Player.transform;
        // The player starts facing +x, so the later check that forward.z exceeds 0.95 shows it
        // turned toward the camera forward instead of keeping its own heading.
        player.rotation = Quaternion.LookRotation(Vector3.right);
        Run("place Player -10 0 0", "touch", "drag 0 100", "wait 2");
        Assert.True(player.forward.z > 0.95f, player.forward.ToString());
        Assert.True(player.position.x > -8.5f && player.position.z > 2, player.position.ToString());
        Vector3 from = player.position;
        Run("wait 1");
        // After the two-second warm-up, the distance covered in one second should match
        // Animator.RunSpeed within 0.1.
        Assert.True(Near(Animator.RunSpeed, Vector3.Distance(from, player.position), 0.1f), player.position.ToString());
        Run("hold Fire3", "wait 0.1");
        from = player.position;
        Run("wait 1");
        // While Fire3 is held, the distance per second drops to half of RunSpeed. The 0.1-second
        // wait lets the slower pace settle before measuring.
        Assert.True(Near(Animator.RunSpeed / 2, Vector3.Distance(from, player.position), 0.1f), player.position.ToString());
        Assert.Empty(Player.HumanInteractiveObject.ActiveInteractions);
    }

    [Fact]
    public void JumpAnimatesAtOncePushesLaterAndLandsHard()
    {
        Transform player = Scene.Player.transform;
        // The jump animation starts on the same step as the button press. The feet still touch
        // ground at y = 0 for 0.26 seconds after that, and the push comes in the next 0.1 seconds.
        Run("wait 0.1", "press Jump");
        Assert.Equal(AnimationType.jumpIdle, Player.CurrentAnimationType);
        Run("wait 0.26");
        Assert.True(Player.isFootsOnGround && player.position.y == 0);
        Run("wait 0.1");
        Assert.False(Player.isFootsOnGround);
        Assert.True(player.position.y > 0.1f);
        // The jump button stays disabled while airborne and is enabled again only after the hard
        // landing.
        Assert.False(Scene.JumpButton.enabled);
        Run("wait 0.4");
        Assert.True(player.position.y > 1, player.position.ToString());
        Run("wait 1");
        Assert.True(Player.isFootsOnGround);
        Assert.Equal(AnimationType.landingIdleHard, Player.CurrentAnimationType);
        Assert.True(Near(0, player.position.y, 0.01f), player.position.ToString());
        Assert.True(Scene.JumpButton.enabled);
    }

    [Fact]
    public void PlacedAboveTheGroundFallsAndStandsOnIt()
    {
        // Starting 5 above the ground, the character is in the falling animation within 0.2
        // seconds. It lands with landingIdleHard at y ≈ 0 within a further 1.3 seconds.
        Run("place Player 0 5 -2", "wait 0.2");
        Assert.Equal(AnimationType.falling, Player.CurrentAnimationType);
        Assert.False(Player.isFootsOnGround);
        Assert.True(Scene.Player.transform.position.y < 5);
        Run("wait 1.3");
        Assert.True(Player.isFootsOnGround);
        Assert.Equal(AnimationType.landingIdleHard, Player.CurrentAnimationType);
        Assert.True(Near(0, Scene.Player.transform.position.y, 0.01f), Scene.Player.transform.position.ToString());
    }

    [Fact]
    public void WalkingIntoTheLowLedgeClimbsOntoIt()
    {
        Transform player = Scene.Player.transform;
        Run("place Player 0 0 5.5", "touch", "drag 0 60", "wait 0.6");
        Assert.Equal(AnimationType.climbingHumanUp, Player.CurrentAnimationType);
        Assert.Same(GameObject.Find("Ledge").transform, Player.ConnectedToOtherBody);
        // Walking forward from z = 5.5 into the ledge snaps the character to z = 7 and connects it
        // to the Ledge transform while climbingHumanUp runs.
        Assert.True(Near(7, player.position.z, 0.01f), player.position.ToString());
        Vector3 snapped = player.position;
        Run("wait 1");
        Assert.NotNull(Player.ConnectedToOtherBody);
        Assert.True(player.position.y > snapped.y + 0.2f && player.position.z > snapped.z + 0.1f, player.position.ToString());
        Run("wait 0.4");
        Assert.Null(Player.ConnectedToOtherBody);
        // Once the climb ends, the connection is cleared and the character stands on the ledge top
        // at y ≈ 1.1, past z = 7.5. These values match the corner that DetectCorner reports for
        // this ledge.
        Assert.True(Near(1.1f, player.position.y, 0.01f) && player.position.z > 7.5f, player.position.ToString());
    }

    [Fact]
    public void JumpingAtTheHighWallCatchesItsLedgeAndClimbs()
    {
        Run("place Player 6 0 6.8", "wait 0.1", "press Jump", "wait 0.3");
        // The loop polls in 0.02-second steps, at most 20 of them, until the hang state appears.
        // This allows for timing variation in catching the wall, and the assertion below fails if
        // the hang state never arrives.
        for (int i = 0; i < 20 && Player.CurrentAnimationType != AnimationType.climbingHumanStay; i++)
            Run("wait 0.02");
        Assert.Equal(AnimationType.climbingHumanStay, Player.CurrentAnimationType);
        Assert.Same(GameObject.Find("Wall").transform, Player.ConnectedToOtherBody);
        Run("wait 0.02");
        // One more step moves the character from hanging into climbing up. The position recorded
        // here is the hang point, which is later compared against the raised position.
        Assert.Equal(AnimationType.climbingHumanUpFromStay, Player.CurrentAnimationType);
        Vector3 hang = Scene.Player.transform.position;
        Assert.True(Near(7, hang.z, 0.01f), hang.ToString());
        Run("wait 1.4");
        Assert.Same(GameObject.Find("Wall").transform, Player.ConnectedToOtherBody);
        Assert.True(Scene.Player.transform.position.y > hang.y + 0.5f, Scene.Player.transform.position.ToString());
    }

    [Fact]
    public void TheGroundProbeCountsOnlyFastUpwardMotionAsLeavingTheGround()
    {
        Rigidbody body = Scene.Player.GetComponent<Rigidbody>();
        Run("wait 0.1");
        // A vertical speed of 1 with a large sideways speed still counts as grounded.
        body.velocity = new Vector3(0, 1, -6);
        Run("wait 0.02");
        Assert.True(Player.isFootsOnGround);
        // A vertical speed of 3 also still counts as grounded.
        body.velocity = new Vector3(0, 3, 0);
        Run("wait 0.02");
        Assert.True(Player.isFootsOnGround);
        // A character placed 0.5 above the ground is still reported as grounded after one step and
        // has already moved below 0.5.
        Run("place Player 0 0.5 0", "wait 0.02");
        Assert.True(Player.isFootsOnGround);
        Assert.True(Scene.Player.transform.position.y < 0.5f);
    }

    [Fact]
    public void DetectCornerFindsTheLedgeTopEdgeOnlyWhereACornerIs()
    {
        Transform player = Scene.Player.transform;
        Run("place Player 0 0 7");
        // At z = 7 the call fails with 2 as its second argument but succeeds with 1 below.
        // Pitching the character 15° also fails, as does standing at x = 6 in front of the wall.
        Assert.False(TPCAbilityHumanCornerClimbingDetectFromFalling.DetectCorner(player, 2, out Vector3 corner, out Vector3 forward, out Transform body));
        player.rotation = Quaternion.Euler(15, 0, 0);
        Assert.False(TPCAbilityHumanCornerClimbingDetectFromFalling.DetectCorner(player, 1, out corner, out forward, out body));
        player.rotation = Quaternion.identity;
        Run("place Player 6 0 7");
        Assert.False(TPCAbilityHumanCornerClimbingDetectFromFalling.DetectCorner(player, 1, out corner, out forward, out body));
        Run("place Player 0 0 7");
        Assert.True(TPCAbilityHumanCornerClimbingDetectFromFalling.DetectCorner(player, 1, out corner, out forward, out body));
        Assert.Same(GameObject.Find("Ledge").transform, body);
        Assert.Equal(Vector3.forward, forward);
        // The successful call returns the Ledge transform, a forward of exactly Vector3.forward
        // and the top edge at (0, 1.1, 7.5).
        Assert.True(Vector3.Distance(new Vector3(0, 1.1f, 7.5f), corner) < 0.01f, corner.ToString());
    }

    [Fact]
    public void TheVisibleItemsEventCarriesWhatThePlayerSees()
    {
        // UserController keeps its data in a private _data field, so reflection is used to reach
        // the VisibleItems list.
        UserControllerData user = (UserControllerData)typeof(UserController).GetField("_data", BindingFlags.Instance | BindingFlags.NonPublic)
            .GetValue(Scene.Player.GetComponent<UserController>());
        Run("place Sword2 6 1 10", "wait 0.1");
        string[] seen = user.VisibleItems.Select(i => i.GetTransform().name).ToArray();
        Assert.Contains("Sword1", seen);
        Assert.DoesNotContain("Sword2", seen);
        // Placed behind the player, Sword2 drops out of the list. Placed just ahead and to the
        // side, it is included, and the 0.04-second waits let the list refresh.
        Run("place Sword2 0 0 -3", "wait 0.04");
        Assert.DoesNotContain("Sword2", user.VisibleItems.Select(i => i.GetTransform().name));
        Run("place Sword2 1.5 1 0.5", "wait 0.04");
        Assert.Contains("Sword2", user.VisibleItems.Select(i => i.GetTransform().name));
    }

    [Fact]
    public void VisibilityRulesConeDistanceAndLineOfSight()
    {
        Vector3 eye = new Vector3(0, 1, 0);
        Transform sword2 = Scene.Sword2.transform;
        // Seen calls GetVisibleItems from an eye at (0, 1, 0) looking along +z, with a default
        // distance of 15 and a cone of 60. It returns the names of the items found.
        string[] Seen(float distance = 15, float cone = 60) { return VisibleMeneger.GetVisibleItems(eye, Vector3.forward, distance, cone, 2).Select(i => i.GetTransform().name).ToArray(); }
        Assert.Contains("Sword1", Seen());
        // Sword1 is lost when the distance drops to 2.6. It is also lost when the cone narrows to
        // 20, but kept at a cone of 30.
        Assert.DoesNotContain("Sword1", Seen(distance: 2.6f));
        Assert.DoesNotContain("Sword1", Seen(cone: 20));
        Assert.Contains("Sword1", Seen(cone: 30));
        sword2.position = new Vector3(1.5f, 1, -0.5f);
        Assert.Contains("Sword2", Seen());
        // Sword2 at (1.5, 1, -0.5) lies slightly behind the eye, yet it is found with a cone of 60
        // and lost with 50.
        Assert.DoesNotContain("Sword2", Seen(cone: 50));
        sword2.position = new Vector3(4.5f, 1, 1.5f);
        // At (4.5, 1, 1.5) Sword2 is about 72° off forward and is not found.
        Assert.DoesNotContain("Sword2", Seen());
        sword2.position = new Vector3(-6, 1, 10);
        Assert.Contains("Sword2", Seen());
        sword2.position = new Vector3(6, 1, 10);
        // The positions (-6, 1, 10) and (6, 1, 10) have the same distance and angle, yet only the
        // first is found.
        Assert.DoesNotContain("Sword2", Seen());
    }
}
