/*
 * Plays the platformer scene and checks Mario's running, jumping, walk frames, the restart after a
 * fall, the moving hazard and the finish trigger. Landed starts every test 30 frames in, with
 * Mario spawned and on the ground. Mario and Body look him up by name on every access, so after a
 * restart they return the replacement Mario.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlatformerTests
{
    static Game Landed()
    {
        var game = new Game("Scenes/PlatformerScene");
        game.Run("30");
        return game;
    }

    static GameObject Mario => Play.Find("Mario(Clone)");

    static Rigidbody2D Body => Mario.GetComponent<Rigidbody2D>();

    [Fact]
    public void StartBuildsMarioAndCameraFollowsAlongXOnly()
    {
        var game = Landed();
        Assert.Equal(0, Mario.transform.position.x);
        game.Run("60 D");
        var camera = Play.Find("MainCamera").transform.position;
        // The camera trails Mario along x, sitting past 1 but behind him, while y and z stay at 2
        // and -10.
        Assert.True(camera.x > 1 && camera.x < Mario.transform.position.x);
        Assert.Equal(new Vector3(camera.x, 2, -10), camera);
    }

    [Fact]
    public void RunKeysSpeedUpStepByStepStopAndBoundLeft()
    {
        var game = Landed();
        game.Run("2 D");
        // Two frames of D give a speed between 0.5 and 4, so speed builds up over several frames;
        // thirty more frames reach the cap of exactly 5, and 120 frames with no key bring it back
        // to exactly 0.
        Assert.InRange(Body.velocity.x, 0.5f, 4);
        game.Run("30 D");
        Assert.Equal(5, Body.velocity.x);
        game.Run("120");
        Assert.Equal(0, Body.velocity.x);
        game.Run("2 A");
        Assert.InRange(Body.velocity.x, -4, -0.5f);
        game.Run("30 A");
        Assert.Equal(-5, Body.velocity.x);
        game.Run("120 A");
        // Holding A long enough stops Mario at the left bound, just below x -3.
        Assert.InRange(Mario.transform.position.x, -3.11f, -3);
    }

    /// <summary>
    /// Plays the hold command, then samples Mario's height on each of the next 60 frames and
    /// returns the peak; the peak starts at 0, so a jump that never rises above 0 reports 0.
    /// </summary>
    static float Jump(Game game, string hold)
    {
        float top = 0;
        game.Run(hold);
        for (int i = 0; i < 60; i++)
        {
            game.Run("1");
            top = Mathf.Max(top, Mario.transform.position.y);
        }
        return top;
    }

    [Fact]
    public void JumpFromGroundOnlyAndHigherWhenHeld()
    {
        var game = Landed();
        var jumpAudio = Mario.GetComponents<AudioSource>()[0];
        float tap = Jump(game, "2 W");
        Assert.Equal(1, jumpAudio.plays);
        float held = Jump(game, "12 Space");
        Assert.True(held > tap + 0.5f);
        // Mario has landed after Jump's 60 frames, so this tap is the third jump; holding W for 20
        // more frames while he is airborne adds no play, which leaves the count at 3.
        game.Run("2 W");
        game.Run("20 W");
        Assert.Equal(3, jumpAudio.plays);
    }

    [Fact]
    public void WalkFramesStepWhileRunningFlippedLeftAndStillWhenStanding()
    {
        var game = Landed();
        var sprite = Mario.GetComponent<SpriteRenderer>();
        // After 8 frames of D the walk frame is "01", and 7 frames later it is "02"; running left
        // flips the sprite, and 8 idle frames bring back the standing frame "00".
        game.Run("8 D");
        Assert.Equal("01", sprite.sprite.name);
        game.Run("7 D");
        Assert.Equal("02", sprite.sprite.name);
        Assert.False(sprite.flipX);
        game.Run("7 A");
        Assert.True(sprite.flipX);
        game.Run("8");
        Assert.Equal("00", sprite.sprite.name);
    }

    [Fact]
    public void FallingRestartsWithDeathSoundNewMarioAndHazardReset()
    {
        var game = Landed();
        var first = Mario;
        game.Run("100");
        // The hazard is moved away from its start so that its reset to (-6, 1, 0) can be seen;
        // from x 11.5 Mario falls out of the level within 40 frames.
        Play.Find("PaddleEnemy").transform.position = new Vector3(5, 1, 0);
        first.transform.position = new Vector3(11.5f, 1, 0);
        game.Run("40");
        // A destroyed Unity object compares as false, yet its second AudioSource still reports the
        // death sound that was played.
        Assert.False(first);
        Assert.Equal(1, first.GetComponents<AudioSource>()[1].plays);
        Assert.Equal(0, Mario.transform.position.x);
        Assert.Equal(Mario, Play.Find<FollowCamera>("MainCamera").target);
        Assert.Equal(new Vector3(-6, 1, 0), Play.Find("PaddleEnemy").transform.position);
    }

    [Fact]
    public void HazardWaitsThenMovesRightAndRestartsMarioOnTouch()
    {
        var game = Landed();
        var first = Mario;
        game.Run("30");
        // At frame 60 the hazard has not moved; by frame 120 it moves right at 2. It then reaches
        // Mario, restarts him, and is sent back near its start.
        Assert.Equal(-6, Play.Find("PaddleEnemy").transform.position.x);
        game.Run("60");
        Assert.Equal(2, Play.Find<Rigidbody2D>("PaddleEnemy").velocity.x);
        game.Run("150");
        Assert.False(first);
        Assert.True(Play.Find("PaddleEnemy").transform.position.x < -5);
    }

    [Fact]
    public void ReachingTheFinishLoadsTheTextAdventure()
    {
        var game = Landed();
        // x 28 is at the finish, and three frames are enough to load the next scene.
        Mario.transform.position = new Vector3(28, 1, 0);
        game.Run("3");
        Assert.Equal("Scenes/TextAdventureScene", SceneManager.GetActiveScene().name);
    }
}
