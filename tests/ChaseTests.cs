/*
 * Checks the chase scene: Bobby's eased walking and turning, his footsteps, recovery from a fall,
 * the following camera, the chaser's wake-up and speed-up, and the switch to the adventure scene
 * once Bobby is caught. Each test loads the scene anew through Game and looks objects up by name
 * on each use.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

public class ChaseTests
{
    static Transform Bobby => Play.Find("Bobby").transform;

    static float Speed => Play.Find<Animator>("Bobby").floats["Speed"];

    static NavMeshAgent Chaser => Play.Find<NavMeshAgent>("Chaser");

    [Fact]
    public void WalkEasesInAndOutAlongFacingAndTurns()
    {
        var game = new Game("Scenes/ChaseScene");
        game.Run("30 W");
        float early = Speed;
        game.Run("30 W");
        // Speed must have eased in: above 0.2 after 30 steps, and still at least 0.2 below its
        // value after 60.
        Assert.InRange(early, 0.2f, Speed - 0.2f);
        Assert.Equal(Speed * 2, Play.Find<Rigidbody>("Bobby").velocity.z, 0.3);
        game.Run("15");
        Assert.InRange(Speed, 0, 0.05f);
        game.Run("30 A");
        Assert.Equal(270, Bobby.rotation.eulerAngles.y, 2);
        game.Run("30 S");
        // After A, Bobby faces yaw 270, along -x, so a negative speed under S walks him backwards
        // toward +x.
        Assert.True(Speed < 0 && Bobby.position.x > 0.1f);
    }

    [Fact]
    public void FootstepsPlayWhileWalkingOnly()
    {
        var game = new Game("Scenes/ChaseScene");
        var steps = Play.Find<AudioSource>("Bobby");
        game.Run("20 S");
        Assert.True(steps.isPlaying);
        // One play for the whole walk, not one per step.
        Assert.Equal(1, steps.plays);
        game.Run("1");
        Assert.False(steps.isPlaying);
    }

    [Fact]
    public void FallenBobbyIsPutBackOnTheGround()
    {
        var game = new Game("Scenes/ChaseScene");
        Bobby.position = new Vector3(2, -1.5f, 3);
        game.Run("1");
        // Only the height is reset; x and z are kept.
        Assert.Equal(new Vector3(2, 0, 3), Bobby.position);
    }

    [Fact]
    public void CameraEasesToOneUnitAboveBobby()
    {
        var game = new Game("Scenes/ChaseScene");
        game.Run("6");
        var camera = Play.Find("MainCamera").transform;
        Assert.InRange(camera.position.z, -4.5f, -1);
        game.Run("200");
        Assert.Equal(Bobby.position + Vector3.up, camera.position);
    }

    [Fact]
    public void ChaserWakesAfterFourAndAHalfSecondsAndSpeedsUp()
    {
        var game = new Game("Scenes/ChaseScene");
        game.Run("268");
        Assert.Equal(new Vector3(0, 0, 8), Chaser.transform.position);
        Assert.Equal(0, Play.Find<AudioSource>("Chaser").plays);
        game.Run("3");
        Assert.Equal(1, Play.Find<AudioSource>("Chaser").plays);
        Assert.Equal(2.8f, Chaser.speed, 1);
        Bobby.position = new Vector3(0, 0, -1000);
        game.Run("120");
        // 2.8 + 3.2 / 15 is about 3.01, so 120 steps add only a little speed; 1200 more bring it
        // to 4.8.
        Assert.Equal(2.8f + 3.2f / 15, Chaser.speed, 1);
        Assert.True(Chaser.transform.position.z < 7);
        game.Run("1200");
        Assert.Equal(4.8f, Chaser.speed, 2);
    }

    [Fact]
    public void CaughtBobbyLoadsTheAdventure()
    {
        var game = new Game("Scenes/ChaseScene");
        game.Run("400");
        Assert.Equal("Scenes/ChaseScene", SceneManager.GetActiveScene().name);
        game.Run("200");
        Assert.Equal("Scenes/AdventureScene", SceneManager.GetActiveScene().name);
    }
}
