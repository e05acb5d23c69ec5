/*
 * Drives the game with the same lines the console program reads, then checks object state after
 * chosen numbers of frames. Play registers the builders and reloads a scene, which drops the
 * earlier test's objects, routines and contacts. Time.time, the screen colour and the input sets
 * are not reset, so each assertion depends only on state that the scene load rebuilds.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scenes and the engine's frames are shared, so the tests run one at a time in this one class.
public class GameTests
{
    /// <summary>
    /// The lines move right toward the bone at x 1.5, press PickUp, move down toward the zone row
    /// at y -5, then move left toward the bone zone at x 0, with idle lines in between. They stop
    /// before the second PickUp that drops the bone.
    /// </summary>
    static readonly string[] carryBoneToBoneZone = { "15 Horizontal=1", "PickUp", "62 Vertical=-1", "15", "20 Horizontal=-1", "15" };

    static void Play(string scene, params string[] lines)
    {
        Scenes.Register();
        Engine.Load(scene);
        Continue(lines);
    }

    static void Continue(params string[] lines)
    {
        foreach (string line in lines)
            Scenes.Run(line);
    }

    static float Alpha(GameObject sprite) => sprite.GetComponent<SpriteRenderer>().color.a;

    [Fact]
    public void MenuFadesToBlackThenLoadsMainScene()
    {
        // After 13 frames the menu image should be about half faded and still in MainMenu. Fifteen
        // frames later MainScene has loaded; the switch happens at the end of a frame, through
        // pendingScene.
        Play("MainMenu", "space", "12");
        Assert.InRange(Scenes.menuImage.color.a, 0.4f, 0.6f);
        Assert.Equal("MainMenu", Engine.scene);
        Continue("15");
        Assert.Equal("MainScene", Engine.scene);
    }

    [Fact]
    public void HeldAxisSpeedsUpToMaxAndReleaseSlowsToZero()
    {
        Play("MainScene", "12 Horizontal=1");
        var body = Scenes.player.GetComponent<Rigidbody2D>();
        Assert.InRange(body.velocity.x, 1, 3);
        Continue("13 Horizontal=1");
        // The 1.04 is what a linear ramp of 0.16 per frame gives over 25 frames: 4 / 25 = 0.16,
        // and 0.02 × 0.16 × (1 + … + 25) = 0.02 × 0.16 × 325 = 1.04.
        Assert.Equal(4, body.velocity.x, 3);
        Assert.Equal(1.04, Scenes.player.transform.position.x, 2);
        Continue("6");
        // Slowing from 4 takes 0.25 s, or 12.5 frames, so the speed should be midway after 6
        // frames and 0 after 13.
        Assert.InRange(body.velocity.x, 1, 3);
        Continue("7");
        Assert.Equal(0, body.velocity.x);
    }

    [Fact]
    public void CameraKeepsItsStartingOffsetFromThePlayer()
    {
        Play("MainScene", "20 Horizontal=1 Vertical=-1");
        Vector3 offset = Scenes.mainCamera.transform.position - Scenes.player.transform.position;
        Assert.True(Scenes.player.transform.position.x > 0.5f);
        // The camera starts at (0, 0, -10) with the player at the origin, so any other offset
        // means the camera has lagged or drifted.
        Assert.Equal((0f, 0f, -10f), (offset.x, offset.y, offset.z));
    }

    [Fact]
    public void PickUpWithNothingInReachPrintsNullAndHoldsNothing()
    {
        var output = new StringWriter();
        // This redirects the console so the test can read what print writes; the stub prints Null
        // for a null message.
        Console.SetOut(output);
        Play("MainScene", "PickUp");
        Assert.False(Scenes.player.HasCollectable);
        Assert.Equal("Null", output.ToString().Trim());
    }

    [Fact]
    public void PickUpCarriesTheItemWithThePlayerAndPickUpAgainDropsIt()
    {
        Play("MainScene", "15 Horizontal=1", "PickUp", "20 Vertical=-1");
        Transform bone = Scenes.bone.transform;
        Assert.True(Scenes.player.HasCollectable);
        Assert.Equal(Scenes.player.transform.position.y, bone.position.y, 3);
        Assert.True(bone.position.y < -0.5f);
        Continue("PickUp");
        float dropped = bone.position.y;
        Continue("30 Vertical=1");
        Assert.False(Scenes.player.HasCollectable);
        Assert.True(bone.GetComponent<Rigidbody2D>().simulated);
        Assert.Equal(dropped, bone.position.y);
    }

    [Fact]
    public void ZoneCountsItsItemHidesItAndShowsItsSpriteButNotForThePlayer()
    {
        Play("MainScene", carryBoneToBoneZone);
        Assert.Equal(0, Scenes.player.numItemsCollected);
        // The empty line runs one idle frame after the drop.
        Continue("PickUp", "");
        Assert.Equal(1, Scenes.player.numItemsCollected);
        Assert.False(Scenes.bone.activeSelf);
        Assert.True(Scenes.zones[0].targetSprite.activeSelf);
        Assert.False(Scenes.zones[1].targetSprite.activeSelf);
    }

    [Fact]
    public void WrongItemDroppedInAZoneCountsNothing()
    {
        Play("MainScene", "15 Horizontal=-1", "PickUp", "62 Vertical=-1", "15", "20 Horizontal=1", "15", "PickUp", "");
        Assert.Equal(0, Scenes.player.numItemsCollected);
        Assert.True(Scenes.ball.activeSelf);
        Assert.False(Scenes.zones[0].targetSprite.activeSelf);
    }

    [Fact]
    public void HomeSongUnmutesOneMoreInstrumentForEveryTwoItems()
    {
        Play("MainScene", carryBoneToBoneZone);
        Continue("PickUp", "62 Vertical=1", "15", "PickUp", "62 Vertical=-1", "15", "40 Horizontal=-1", "15", "PickUp", "");
        Assert.Equal(2, Scenes.player.numItemsCollected);
        Assert.Equal(new[] { false, false, true, true, true }, Scenes.song.GetComponentsInChildren<AudioSource>().Select(a => a.mute));
    }

    [Fact]
    public void SpaceFadesDarknessToOneLessANinthPerItem()
    {
        // With numberOfItems at 3 and nothing collected, 1 − 3/9 ≈ 0.667 falls in this range.
        Play("MainScene", "space", "30");
        Assert.InRange(Alpha(Scenes.darkness), 0.66f, 0.69f);
    }

    [Fact]
    public void DoorFadesTeleportsSwapsCamerasAndFadesBack()
    {
        Play("MainScene", "80 Horizontal=1", "3");
        Assert.InRange(Scenes.doorImage.color.a, 0.1f, 0.9f);
        Assert.True(Scenes.player.transform.position.x < 7);
        Continue("10");
        Assert.Equal(20, Scenes.player.transform.position.x, 0);
        Assert.True(Scenes.homeCamera.enabled);
        Assert.False(Scenes.mainCamera.enabled);
        Color screen = Engine.screen.color;
        // The home camera has no OnRenderImage receiver, so Frame copies its background to the
        // screen unchanged.
        Assert.Equal((0.9f, 0.8f, 0.6f, 1f), (screen.r, screen.g, screen.b, screen.a));
        Continue("12");
        Assert.True(Scenes.doorImage.color.a < 0.1f);
    }

    [Fact]
    public void DogWalksToThePlayerClimbsShowsTheHeartThenFadesInBlack()
    {
        Play("MainScene", "700");
        Assert.Equal(2.48, Scenes.dog.transform.position.x, 2);
        Assert.Equal(1, Alpha(Scenes.dog.dogBack));
        Assert.Equal(0, Alpha(Scenes.dog.heart));
        Continue("30");
        Assert.True(Scenes.dog.transform.position.y > 0.15f);
        Assert.Equal(1, Alpha(Scenes.dog.heart));
        Assert.Equal(0, Alpha(Scenes.dog.gameObject));
        Assert.Equal(1, Alpha(Scenes.dog.dogWalk));
        Assert.Equal(0, Alpha(Scenes.dog.black));
        Continue("200");
        Assert.True(Alpha(Scenes.dog.black) > 0.9f);
    }

    [Fact]
    public void MainCameraReachesTheScreenThroughTheTransitionMaterial()
    {
        Play("MainScene", "");
        Color screen = Engine.screen.color;
        // The transition material halves the blue background (0.2, 0.4, 0.8, 1), giving (0.1, 0.2,
        // 0.4, 1).
        Assert.Equal((0.1f, 0.2f, 0.4f, 1f), (screen.r, screen.g, screen.b, screen.a));
    }
}
