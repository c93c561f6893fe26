/*
 * Plays the main menu through scripted frames, key presses and a button click, then checks which
 * panel is shown, scene loads, the frame-rate cap, quitting, the prompt's blink timing and the
 * canvas scale.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MainMenuTests
{
    [Fact]
    public void KeysSwitchPanelsAndReturnPlays()
    {
        var game = new Game("Scenes/MainMenu");
        game.Run("5 C");
        Assert.True(Play.Find("CreditsPanel").activeSelf);
        Assert.False(Play.Find("MainPanel").activeSelf);
        game.Run("5 Return");
        // While the credits panel is open, Return leaves the active scene at build index 0; only
        // after Escape brings back the main panel does Return load Pong.
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        game.Run("5 Escape");
        Assert.True(Play.Find("MainPanel").activeSelf);
        Assert.False(Play.Find("CreditsPanel").activeSelf);
        game.Run("1 Return");
        Assert.Equal("Scenes/PongScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StartCapsFrameRateAndQuitEndsTheProgram()
    {
        var game = new Game(null);
        game.Run("1");
        Assert.Equal(60, Application.targetFrameRate);
        Assert.False(game.HasQuit);
        game.Run("click Quit");
        Assert.True(game.HasQuit);
        // The report still begins at frame 2, the one frame plus the click, so no frames are
        // counted after the quit.
        Assert.StartsWith("frame 2 ", game.Run("10"));
    }

    [Fact]
    public void PromptBlinksShowTimeOnHiddenTimeOff()
    {
        var game = new Game(null);
        var prompt = Play.Find<TextMeshProUGUI>("Prompt");
        game.Run("60");
        Assert.Equal(1, prompt.alpha);
        // The prompt is visible through frame 60 and hidden by 62, is still hidden at 92 and is
        // back by 100.
        game.Run("2");
        Assert.Equal(0, prompt.alpha);
        game.Run("30");
        Assert.Equal(0, prompt.alpha);
        game.Run("8");
        Assert.Equal(1, prompt.alpha);
    }

    [Fact]
    public void CanvasScalesToScreenWidthTimesSceneOffset()
    {
        var game = new Game(null);
        game.Run("1");
        Assert.Equal(0.8f, Play.Find<Canvas>("Canvas").scaleFactor);
    }
}
