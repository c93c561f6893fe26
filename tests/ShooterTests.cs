/*
 * Plays the shooter scene and checks player movement and turning, shots, the guard's hits and
 * death, its patrol, chase and firing, its camera-facing sprite, and a sliding door. The tests
 * read the guard's state from the name of its sprite frame: "42" after a hit, "44" once dead, "47"
 * and "48" while firing, and numbers below 40 while walking. Shoot holds Space for one frame and
 * then lets one more frame pass so the shot resolves.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class ShooterTests
{
    static Transform Player => Play.Find("Player").transform;

    static NavMeshAgent Agent => Play.Find<NavMeshAgent>("Guard");

    static string Frame => Play.Find<SpriteRenderer>("GuardSprite").sprite?.name;

    static Game Shoot(Game game)
    {
        game.Run("1 Space");
        game.Run("1");
        return game;
    }

    [Fact]
    public void KeysWalkAlongFacingTurnAndIdleClearsVelocity()
    {
        var game = new Game("Scenes/ShooterScene");
        // S walks the player to z -5; 45 frames of D turn it to face 90 degrees, so W then walks
        // it along x to 5.
        game.Run("60 S");
        Assert.Equal(-5, Player.position.z, 3);
        game.Run("45 D");
        Assert.Equal(90, Player.rotation.eulerAngles.y, 2);
        game.Run("60 W");
        Assert.Equal(5, Player.position.x, 3);
        // A velocity set from outside is cleared to zero on the next frame with no key held.
        Play.Find<Rigidbody>("Player").velocity = Vector3.right;
        game.Run("1");
        Assert.Equal(Vector3.zero, Play.Find<Rigidbody>("Player").velocity);
    }

    [Fact]
    public void ShotHitsTheFirstSolidColliderAhead()
    {
        // From the start, the shot plays the player's sound but hits something before the guard,
        // so no hit frame shows; from (0, 1, 8) the guard is the first collider ahead.
        var game = Shoot(new Game("Scenes/ShooterScene"));
        Assert.Equal(1, Play.Find<AudioSource>("Player").plays);
        Assert.NotEqual("42", Frame);
        Player.position = new Vector3(0, 1, 8);
        Shoot(game);
        Assert.Equal("42", Frame);
    }

    [Fact]
    public void FourthHitKillsAndStopsTheGuard()
    {
        var game = new Game("Scenes/ShooterScene");
        game.Run("1");
        Player.position = new Vector3(0, 1, 8);
        for (int i = 0; i < 3; i++)
        {
            Shoot(game);
            Assert.Equal("42", Frame);
        }
        // The fourth hit shows the dead frame, plays one guard sound across all its sources and
        // disables the NavMeshAgent. After that the guard keeps its position and its frame for 120
        // frames.
        Shoot(game);
        Assert.Equal("44", Frame);
        Assert.Equal(1, Play.Find("Guard").GetComponents<AudioSource>().Sum(a => a.plays));
        Assert.False(Agent.enabled);
        var position = Agent.transform.position;
        game.Run("120");
        Assert.Equal(position, Agent.transform.position);
        Assert.Equal("44", Frame);
    }

    [Fact]
    public void GuardPatrolsUnseenThenChasesAndShootsWhenSeen()
    {
        var game = new Game("Scenes/ShooterScene");
        // From (10, 1, 12) the guard does not see the player: over 180 frames it shows more than
        // four distinct walk frames, and its destination is elsewhere. At (6, 1, 13) it does see
        // the player, and within 30 frames the agent targets the player's position.
        Player.position = new Vector3(10, 1, 12);
        game.Run("10");
        var frames = Enumerable.Range(0, 180).Select(i => { game.Run("1"); return Frame; }).Distinct().ToList();
        Assert.True(frames.Count > 4 && frames.All(f => int.Parse(f) < 40));
        Assert.NotEqual(Player.position, Agent.destination);
        Player.position = new Vector3(6, 1, 13);
        game.Run("30");
        Assert.Equal(Player.position, Agent.destination);
        var shots = Enumerable.Range(0, 150).Select(i => { game.Run("1"); return Frame; }).ToList();
        Assert.Contains("47", shots);
        Assert.Contains("48", shots);
        // After its first firing frame, the guard returns to a walk frame at least once within the
        // 150 sampled frames.
        Assert.Contains(shots.SkipWhile(f => f != "47" && f != "48"), f => int.Parse(f) < 40);
    }

    [Fact]
    public void GuardSpriteFacesTheCamera()
    {
        var game = new Game("Scenes/ShooterScene");
        game.Run("20 A");
        // After 20 frames of A, the guard sprite's rotation equals the camera's.
        Assert.Equal(Play.Find("MainCamera").transform.rotation.eulerAngles, Play.Find("GuardSprite").transform.rotation.eulerAngles);
    }

    [Fact]
    public void DoorSlidesOpenWhilePlayerStandsInItAndBack()
    {
        var game = new Game("Scenes/ShooterScene");
        game.Run("1");
        // Standing at (-5, 1, 0) slides the panel to x -8.3 within 65 frames with one door sound;
        // moving the player to the origin slides it back to x -6.5.
        Player.position = new Vector3(-5, 1, 0);
        game.Run("65");
        Assert.Equal(new Vector3(-8.3f, 1, 0), Play.Find("DoorPanel").transform.position);
        Assert.Equal(1, Play.Find<AudioSource>("Door").plays);
        Player.position = Vector3.zero;
        game.Run("65");
        Assert.Equal(new Vector3(-6.5f, 1, 0), Play.Find("DoorPanel").transform.position);
    }
}
