/*
 * Plays the fight scene and checks the intro signs, the opponent's timing, the player's keys,
 * stamina, reach and blocking, the health sliders, the sounds and both endings. CloseUp runs one
 * step and then puts the player at a chosen x, so tests start at set distances from the opponent.
 * FramesUntil counts steps until a named object shows a named sprite. Sounds reads the plays of
 * the single SoundManager source, so every swing and hurt adds to one total.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FightTests
{
    static MortalKombat_Controller Player => Play.Find<MortalKombat_Controller>("Player");

    static MK_AI Opponent => Play.Find<MK_AI>("Opponent");

    static int Sounds => Play.Find<AudioSource>("SoundManager").plays;

    // Plays frame by frame until the object shows the sprite; the number of frames it took.
    static int FramesUntil(Game game, string name, string sprite)
    {
        int frames = 0;
        // Capped at 300 steps, so a sprite that never shows gives 300 rather than a loop without
        // end.
        while (Play.Find<SpriteRenderer>(name).sprite.name != sprite && frames < 300)
        {
            game.Run("1");
            frames++;
        }
        return frames;
    }

    static Game CloseUp(float playerX)
    {
        var game = new Game("Scenes/FightScene");
        game.Run("1");
        Player.transform.position = new Vector3(playerX, 0, 0);
        return game;
    }

    [Fact]
    public void IntroShowsRoundThenFlashingFightSignThatShrinks()
    {
        var game = new Game("Scenes/FightScene");
        game.Run("119");
        Assert.True(Play.Find("Round").activeSelf);
        Assert.False(Play.Find("Fight").activeSelf);
        // Between 119 and 121 steps, the Round sign gives way to Fight, whose start sound plays
        // once and whose first sprite is 00.
        game.Run("2");
        Assert.False(Play.Find("Round").activeSelf);
        Assert.Equal(1, Play.Find<AudioSource>("StartSequence").plays);
        Assert.Equal("00", Play.Find<Image>("Fight").sprite.name);
        game.Run("6");
        Assert.Equal("01", Play.Find<Image>("Fight").sprite.name);
        game.Run("52");
        Assert.Equal(Vector3.one, Play.Find("Fight").transform.localScale);
        game.Run("30");
        // Scale falls from 1 to about 0.5 in 30 steps, and to 0 or below in 32 more.
        Assert.InRange(Play.Find("Fight").transform.localScale.x, 0.4f, 0.6f);
        game.Run("32");
        Assert.True(Play.Find("Fight").transform.localScale.x <= 0);
    }

    [Fact]
    public void OpponentWaitsThenWalksUpAndPunchesWithKnockback()
    {
        var game = new Game("Scenes/FightScene");
        game.Run("179");
        Assert.Equal(3, Opponent.transform.position.x);
        game.Run("75");
        Assert.True(Opponent.transform.position.x < 1.5f);
        // One punch takes the player's health from 1 to 0.82 and makes two sounds.
        Assert.Equal(0.82f, Player.health, 4);
        Assert.Equal(Player.health, Play.Find<Slider>("PlayerHealth").value);
        Assert.True(Player.transform.position.x < -3.3f);
        Assert.Equal(2, Sounds);
    }

    [Fact]
    public void ThreeHitsSinceItsLastPunchSkipTheWindUp()
    {
        int Reaction(int hits)
        {
            var game = CloseUp(1);
            game.Run("184");
            for (int i = 0; i < hits; i++)
            {
                Opponent.GetPunched(0);
            }
            return FramesUntil(game, "Opponent", "08");
        }
        // With three hits instead of two, the opponent reaches sprite 08 about 18 steps sooner.
        Assert.Equal(18, Reaction(2) - Reaction(3), 1.0);
    }

    [Fact]
    public void AHitWhileItRestsAfterAPunchLeavesOnePunchAtATime()
    {
        var game = CloseUp(1);
        game.Run("250");
        Opponent.GetPunched(0);
        game.Run("100");
        // 0.64 is 1 - 2 × 0.18: two punches landed.
        Assert.Equal(0.64f, Player.health, 4);
        // Its two punches, each a swing and a hurt; no third punch alongside the second.
        Assert.Equal(4, Sounds);
    }

    [Fact]
    public void ReleasedKeysPunchKickAndBlockAndTheSlidersFollow()
    {
        var game = CloseUp(1);
        game.Run("1 Space");
        game.Run("30");
        Assert.Equal(1 - 3.5f / 45, Opponent.health, 4);
        Assert.Equal(Opponent.health, Play.Find<Slider>("OpponentHealth").value);
        Assert.Equal(2, Sounds);
        game.Run("10");
        game.Run("1 N");
        game.Run("60");
        // The punch took 3.5/45 of the opponent's health; N adds 6/45 more, 9.5/45 in all.
        Assert.Equal(1 - 9.5f / 45, Opponent.health, 4);
        game.Run("1 M");
        game.Run("1");
        Assert.Equal("15", Player.rend.sprite.name);
        game.Run("30 D");
        Assert.True(Player.transform.position.x > 1.2f);
    }

    [Fact]
    public void StaminaSlowsRepeatedKicksAndDrainsWhenResting()
    {
        var game = CloseUp(-5);
        game.Run("1 LeftControl");
        int first = FramesUntil(game, "Player", "06");
        game.Run("40");
        game.Run("1 LeftControl");
        int second = FramesUntil(game, "Player", "06");
        game.Run("120");
        game.Run("1 LeftControl");
        int rested = FramesUntil(game, "Player", "06");
        Assert.True(second > first + 1);
        Assert.Equal(first, rested);
    }

    [Fact]
    public void PunchReachesThreeUnitsKickFourAndBlockingCutsHits()
    {
        var game = CloseUp(-0.5f);
        game.Run("1 Space");
        game.Run("40");
        // The opponent, still at x 3, is 3.5 away: beyond the punch's reach of 3 but within the
        // kick's 4, so only the kick costs 6/45.
        Assert.Equal(1, Opponent.health);
        game.Run("1 LeftControl");
        game.Run("30");
        Assert.Equal(1 - 6f / 45, Opponent.health, 4);
        Player.GetPunched();
        Assert.Equal(0.82f, Player.health, 4);
        game.Run("60");
        game.Run("1 LeftAlt");
        game.Run("1");
        Player.GetPunched();
        // A blocked punch costs 0.04 instead of 0.18, taking health from 0.82 to 0.78.
        Assert.Equal(0.78f, Player.health, 4);
    }

    [Fact]
    public void BeatenOpponentFallsThenEndPanelShowsAndEndLoadsMenu()
    {
        var game = CloseUp(1);
        Opponent.health = 0.01f;
        game.Run("1 B");
        game.Run("20");
        Assert.Equal(90, Opponent.transform.localEulerAngles.z, 3);
        Assert.Equal(0, Play.Find<Slider>("OpponentHealth").value);
        game.Run("130");
        Assert.False(Play.Find("ControlsText").activeSelf);
        Assert.True(Play.Find("EndPanel").activeSelf);
        game.Run("click End");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void BeatenPlayerFallsAndTheFightReloads()
    {
        var game = CloseUp(1);
        Player.health = 0.1f;
        game.Run("250");
        var beaten = Player;
        Assert.Equal(90, beaten.transform.localEulerAngles.z, 3);
        game.Run("300");
        // The beaten player object is gone after the reload, and the new one starts at full
        // health.
        Assert.False(beaten);
        Assert.Equal(1, Player.health);
    }

    [Fact]
    public void ControlsTextIsRemovedAfterItsLifetime()
    {
        var game = new Game("Scenes/FightScene");
        game.Run("470");
        Assert.True(Play.Find("ControlsText"));
        // The controls text still exists after 470 steps and is removed by 490.
        game.Run("20");
        Assert.Null(Play.Find("ControlsText"));
    }
}
