/*
 * Plays the Pong scene and checks the serve, bounces off walls and paddles, paddle movement, goals
 * and scoring, and a player win that ends in a cutscene and loads the platformer. Served starts
 * each test 125 frames in, just after the serve, which the first test places between frame 119 and
 * frame 123. Scores live in static fields on PongGame, so a test can set them directly to get one
 * goal away from a win.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PongTests
{
    static Game Served()
    {
        var game = new Game("Scenes/PongScene");
        game.Run("125");
        return game;
    }

    static Rigidbody2D Ball => Play.Find<Rigidbody2D>("Ball(Clone)");

    static int Sounds(string name, int index) => Play.Find(name).GetComponents<AudioSource>()[index].plays;

    [Fact]
    public void BallServesDownAfterTwoSecondsAndBouncesOffWalls()
    {
        var game = new Game("Scenes/PongScene");
        game.Run("119");
        Assert.Equal(Vector2.zero, Ball.velocity);
        game.Run("4");
        // The ball serves downward with a sideways speed above 2; within 60 more frames it bounces
        // off a wall and plays its first sound once.
        Assert.True(Ball.velocity.y < 0 && Mathf.Abs(Ball.velocity.x) > 2);
        game.Run("60");
        Assert.True(Ball.velocity.y > 0);
        Assert.Equal(1, Sounds("Ball(Clone)", 0));
    }

    [Fact]
    public void PaddleHitSteersAndSpeedsUpTheBall()
    {
        var game = Served();
        Ball.transform.position = new Vector3(-8.2f, 0, 0);
        Ball.velocity = new Vector2(-5, 2);
        // An incoming (-5, 2) leaves with x of 6, which is the 5 reversed and multiplied by 1.2,
        // and y of about 5.2, which is (1 + 10/3) × 1.2. The hit therefore steers the ball as well
        // as speeding it up.
        game.Run("6 S");
        Assert.Equal(6, Ball.velocity.x, 3);
        Assert.Equal((1 + 10 / 3f) * 1.2f, Ball.velocity.y, 3);
        Assert.Equal(1, Sounds("Ball(Clone)", 1));
    }

    [Fact]
    public void PlayerPaddleMovesAgainstVerticalAxisToBoundAndEnemyFollowsBall()
    {
        var game = Served();
        // S moves the player paddle up and W moves it down, the reverse of the vertical axis; 90
        // frames of W pin it at the lower bound of -5.
        game.Run("30 S");
        Assert.True(Play.Find("PlayerPaddle(Clone)").transform.position.y > 2);
        game.Run("90 W");
        Assert.Equal(-5, Play.Find("PlayerPaddle(Clone)").transform.position.y);
        // With the ball held still at (5, 4), the enemy paddle climbs past 3 to follow it.
        Ball.transform.position = new Vector3(5, 4, 0);
        Ball.velocity = Vector2.zero;
        game.Run("60");
        Assert.True(Play.Find("EnemyPaddle(Clone)").transform.position.y > 3);
    }

    [Fact]
    public void GoalsScoreForTheOtherSideAndServeAgain()
    {
        var game = Served();
        // x 11 is past the enemy goal, so the player scores; the ball is reset to the origin at
        // rest and is served again within 63 frames.
        Ball.transform.position = new Vector3(11, 0, 0);
        game.Run("2");
        Assert.Equal("1", Play.Find<TextMeshProUGUI>("PlayerScore").text);
        Assert.Equal(1, Play.Find<AudioSource>("EnemyGoal").plays);
        Assert.Equal(Vector3.zero, Ball.transform.position);
        Assert.Equal(Vector2.zero, Ball.velocity);
        game.Run("63");
        Assert.NotEqual(Vector2.zero, Ball.velocity);
        Ball.transform.position = new Vector3(-11, 0, 0);
        game.Run("2");
        Assert.Equal("1", Play.Find<TextMeshProUGUI>("EnemyScore").text);
    }

    [Fact]
    public void NearlyVerticalBallHasSidewaysSpeedDoubled()
    {
        var game = Served();
        Ball.transform.position = Vector3.zero;
        // A velocity of (1, 3) counts as nearly vertical, and one frame doubles x to 2.
        Ball.velocity = new Vector2(1, 3);
        game.Run("1");
        Assert.Equal(2, Ball.velocity.x);
    }

    [Fact]
    public void EnemyWinResetsScoresAndPlayerWinEndsWithCutscene()
    {
        var game = Served();
        // From 4, an enemy goal would make 5; instead the score resets to 0 and the label shows
        // "0".
        PongGame.enemyScore = 4;
        Ball.transform.position = new Vector3(-11, 0, 0);
        game.Run("2");
        Assert.Equal(0, PongGame.enemyScore);
        Assert.Equal("0", Play.Find<TextMeshProUGUI>("EnemyScore").text);
        PongGame.playerScore = 4;
        Ball.transform.position = new Vector3(11, 0, 0);
        game.Run("2");
        // The player's fifth goal removes the ball, both paddles and the UI and spawns the
        // cutscene. Pong stays active for 325 frames after that, and the platformer is loaded by
        // frame 330.
        Assert.False(Play.Find("Ball(Clone)"));
        Assert.False(Play.Find("PlayerPaddle(Clone)") || Play.Find("EnemyPaddle(Clone)") || Play.Find("UI"));
        Assert.True(Play.Find("CutsceneTimeline(Clone)"));
        game.Run("325");
        Assert.Equal("Scenes/PongScene", SceneManager.GetActiveScene().name);
        game.Run("5");
        Assert.Equal("Scenes/PlatformerScene", SceneManager.GetActiveScene().name);
    }
}
