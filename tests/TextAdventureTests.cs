/*
 * Types answers into the text adventure and checks the story, the picture and the reply after each
 * one. Answers match in any letter case. A child's name moves down to that child, "go back" climbs
 * to the parent, and unknown answers count as a run of misses. Reaching the end loads the fight
 * scene after a delay.
 */
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TextAdventureTests
{
    static string Story => Play.Find<TextMeshProUGUI>("Story").text;

    static string Answer => Play.Find<TMP_InputField>("Input").text;

    [Fact]
    public void StartShowsTheRootContent()
    {
        var game = new Game("Scenes/TextAdventureScene");
        game.Run("1");
        Assert.StartsWith("You wake in a dark cave", Story);
    }

    [Fact]
    public void ChildInputInAnyCaseMovesThereAndLeafKeepsItsLevel()
    {
        var game = new Game("Scenes/TextAdventureScene");
        // "EaSt" reaches a leaf that shows the map, but the level stays at the root, so "go north"
        // still reaches the river.
        game.Run("type EaSt");
        Assert.StartsWith("A wall with a map", Story);
        Assert.Equal("Map", Play.Find<Image>("Picture").sprite.name);
        Assert.Equal("OK", Answer);
        game.Run("type go north");
        Assert.StartsWith("A cold river", Story);
    }

    [Fact]
    public void GoBackClimbsToParentButNotPastTheRoot()
    {
        var game = new Game("Scenes/TextAdventureScene");
        game.Run("type north");
        game.Run("type Go Back");
        Assert.StartsWith("You wake in a dark cave", Story);
        // At the root, "go back" is refused with "You cannot".
        game.Run("type go back");
        Assert.Equal("You cannot", Answer);
    }

    [Fact]
    public void EveryThirdMissInARowShowsTheHelp()
    {
        var game = new Game("Scenes/TextAdventureScene");
        game.Run("type dance");
        Assert.Equal("I don't understand", Answer);
        game.Run("type sing");
        // "north" is understood and breaks the run, so "fly" is only the second miss in a row, and
        // "dig", the third, shows the help.
        game.Run("type north");
        game.Run("type swim");
        game.Run("type fly");
        Assert.Equal("I don't understand", Answer);
        game.Run("type dig");
        Assert.Equal("Try: take boat", Answer);
    }

    [Fact]
    public void ReachingTheEndLoadsTheFightFourSecondsLater()
    {
        var game = new Game("Scenes/TextAdventureScene");
        game.Run("type north");
        game.Run("type boat");
        // After "boat" the scene stays for 238 frames, and the fight is loaded by frame 240.
        game.Run("238");
        Assert.Equal("Scenes/TextAdventureScene", SceneManager.GetActiveScene().name);
        game.Run("2");
        Assert.Equal("Scenes/FightScene", SceneManager.GetActiveScene().name);
    }
}
