/*
 * Drives the adventure scene through Game and checks walking, facing, dialogue, camera drags and
 * the floating boat against fixed screen points and numbers. Start clears the static conversation
 * flag and loads the scene. Talking adds an interaction with the Sage and 61 more steps, so the
 * dialogue is open before a test acts on it.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class AdventureTests
{
    // Screen points, through the scene's camera, of the ground at (-3, 0, 2) and of the Sage.
    const string Ground = "mouse=744,665";
    const string Sage = "mouse=1245,822";

    static Transform Player => Play.Find("Player").transform;

    static Game Start()
    {
        // Script statics start anew with each run of the program.
        Player_Controller.isConversation = false;
        var game = new Game("Scenes/AdventureScene");
        game.Run("1");
        return game;
    }

    static Game Talking()
    {
        var game = Start();
        Play.Find<Interact_Object>("Sage").Interact();
        game.Run("61");
        return game;
    }

    static string Label(string button) => Play.Find(button).transform.GetChild(0).GetComponent<TextMeshProUGUI>().text;

    [Fact]
    public void ClickAndTouchWalkThePlayerFacingTheWay()
    {
        var game = Start();
        game.Run("1 " + Ground + " Mouse0");
        game.Run("20");
        Play.Near(new Vector3(-3, 0, 2), Play.Find<NavMeshAgent>("Player").destination, 0.05f);
        Assert.Equal(3.5f, Play.Find<Animator>("Player").floats["Speed"], 3);
        // The player starts at the origin, so facing the ground point means forward is (-3, 0, 2)
        // normalized, about (-0.83, 0, 0.55).
        Play.Near(new Vector3(-3, 0, 2).normalized, Player.forward, 0.01f);
        // A touch held still at the screen's centre must set the destination back to the origin's
        // ground point.
        game.Run("10 touch=960,540,0,0");
        Play.Near(Vector3.zero, Play.Find<NavMeshAgent>("Player").destination, 0.05f);
    }

    [Fact]
    public void ClickOnCharacterWalksToItFacesItAndTalks()
    {
        var game = Start();
        game.Run("1 " + Sage + " Mouse0");
        // Steps one at a time until the player comes within 0.3 units of (4, 0, 2.5), short of the
        // point (4, 0, 4) that it must then face.
        while (Vector3.Distance(Player.position, new Vector3(4, 0, 2.5f)) > 0.3f)
        {
            game.Run("1");
        }
        Play.Near((new Vector3(4, 0, 4) - Player.position).normalized, Player.forward, 0.01f);
        game.Run("100");
        // An open panel sits at anchored y 1350; closing it brings it back to 350, as the end of
        // the next test checks.
        Assert.Equal(1350, Play.Find<RectTransform>("Panel").anchoredPosition.y, 3);
        Assert.Equal("Sage", Play.Find<TextMeshProUGUI>("Name").text);
        Assert.StartsWith("Welcome", Play.Find<TextMeshProUGUI>("Text").text);
        Assert.Equal(new[] { "Ask about the boat", "Back", "Exit" }, new[] { "0", "1", "2" }.Select(Label));
    }

    [Fact]
    public void RepliesShowTheirTextBackClimbsTwoLevelsOrClosesAndExitCloses()
    {
        var game = Talking();
        game.Run("click 0");
        game.Run("125");
        Assert.StartsWith("It floats", Play.Find<TextMeshProUGUI>("Text").text);
        Assert.Equal("Back", Label("0"));
        Assert.Null(Play.Find("1"));
        game.Run("click 0");
        game.Run("125");
        Assert.StartsWith("Welcome", Play.Find<TextMeshProUGUI>("Text").text);
        // Back at the top level closes the dialogue instead of climbing, so the flag drops and no
        // reply button remains.
        game.Run("click 1");
        game.Run("61");
        Assert.False(Player_Controller.isConversation);
        Assert.Null(Play.Find("0"));
        Play.Find<Interact_Object>("Sage").Interact();
        game.Run("61");
        Assert.True(Player_Controller.isConversation);
        game.Run("click 2");
        game.Run("61");
        Assert.False(Player_Controller.isConversation);
        Assert.Equal(350, Play.Find<RectTransform>("Panel").anchoredPosition.y, 3);
    }

    [Fact]
    public void OpenDialogueBlocksWalkingAndTurningUntilExit()
    {
        var game = Talking();
        game.Run("1 " + Ground + " Mouse0");
        game.Run("10 touch=960,540,10,0");
        // While talking, neither the click nor the 10-pixel drag may move the player or turn the
        // rig.
        Assert.Equal(Vector3.zero, Player.position);
        Assert.Equal(Quaternion.identity.eulerAngles, Play.Find("CameraRig").transform.rotation.eulerAngles);
        game.Run("click 2");
        game.Run("61");
        game.Run("10 touch=960,540,10,0");
        Assert.NotEqual(Quaternion.identity.eulerAngles, Play.Find("CameraRig").transform.rotation.eulerAngles);
        game.Run("1 " + Ground + " Mouse0");
        game.Run("10");
        Assert.NotEqual(Vector3.zero, Player.position);
    }

    [Fact]
    public void DragTurnsAndTiltsWithoutWalkingAndPinchZooms()
    {
        var game = Start();
        game.Run("10 touch=960,540,12,6");
        // The expression works out to 351 degrees of yaw and 55.5 degrees of tilt, and the pinch
        // below to a camera z of -7.5, up from -12.
        Assert.Equal(360 - 9 * 12 * 5 / 60f, Play.Find("CameraRig").transform.rotation.eulerAngles.y, 2);
        Assert.Equal(60 - 9 * 6 * 5 / 60f, Play.Find("TiltCenter").transform.localEulerAngles.x, 2);
        game.Run("10");
        Assert.Equal(Vector3.zero, Player.position);
        game.Run("10 touch=900,540,-3,0 touch=1020,540,3,0");
        Assert.Equal(-12 + 9 * 6 * 5 / 60f, Play.Find("CamCenter").transform.localPosition.z, 2);
    }

    [Fact]
    public void BoatFallsToTheWaterAndBobsAtTheLine()
    {
        var game = Start();
        var heights = Enumerable.Range(0, 300).Select(i => { game.Run("1"); return Play.Find("Boat").transform.position.y; }).ToList();
        // The boat must dip below the water line at some point, then, after 150 steps, stay
        // between -0.1 and 0.6.
        Assert.InRange(heights.Min(), -1, -0.2f);
        Assert.InRange(heights.Skip(150).Max(), -0.1f, 0.6f);
    }
}
