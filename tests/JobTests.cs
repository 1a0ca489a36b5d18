/*
 * Drives the title and Nivel1 scenes through Host.Play lines and checks the resulting state of
 * components, screens, sounds and bullets, each test stating one rule of play. World, Input and
 * the clock are static, so each test reloads its scene first. World.Load empties objects and
 * coroutines but leaves the clock and the keys held by the previous line in place. Helpers replay
 * lines, load the level and look objects up by name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One world, as in the engine: the tests of this one class run one at a time.
public class JobTests
{
    /// <summary>
    /// Runs once before any test, so every World.Load finds its builder.
    /// </summary>
    static JobTests() => Host.Register();

    static void Play(params string[] lines)
    {
        foreach (var line in lines)
        {
            Host.Play(line);
        }
    }

    static void Level(bool run = true)
    {
        World.Load("Nivel1");
        // The first empty frame runs every Start and releases keys the last test left held, so
        // Joystick1Button3 on the next frame reads as a fresh press.
        Play("", run ? "Joystick1Button3" : "");
    }

    /// <summary>
    /// Find sees only live objects, so a missing or inactive name makes this throw a
    /// NullReferenceException.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    /// <summary>
    /// Counts only fired copies, because the bullet prefabs are not in World.objects.
    /// </summary>
    static List<GameObject> Fired() => World.objects.Where(o => o.GetComponent<Bullets>() != null).ToList();

    [Fact]
    public void AnyKeyOnTheTitleLoadsTheLevel()
    {
        World.Load("prueba1");
        Play("");
        Assert.Equal("prueba1", World.scene);
        // The scene change queued by the key press is applied at the end of that same frame.
        Play("Joystick1Button7");
        Assert.Equal("Nivel1", World.scene);
    }

    [Fact]
    public void AnyKeyStartsTheRunAndTheSong()
    {
        Level(run: false);
        var controller = Get<Controller>("Controller");
        Assert.True(controller.startScreen.active);
        Assert.False(controller.runing);
        Play("Joystick1Button1", "");
        Assert.False(controller.startScreen.active);
        Assert.True(controller.runing);
        // Starting the run keeps the same scene: the controller found afterwards is the same
        // instance.
        Assert.Same(controller, Get<Controller>("Controller"));
        Assert.Equal("song", Get<Sounds>("Sounds").songs.clip.name);
        Assert.True(Get<Sounds>("Sounds").songs.isPlaying);
    }

    [Fact]
    public void SticksTurnTheAimAndShieldPivots()
    {
        Level();
        var character = Get<Character>("Player");
        // The expected angles are Atan2(vertical, horizontal) in degrees: (0, 1) gives 90 and (-1,
        // 0) gives 180. Both pivots turn, though only the aim is shown until Joystick1Button6.
        Play("Horizontal=0 Vertical=1 Horizontal2=-1 Vertical2=0");
        Assert.Equal(90, character.pivot.transform.rotation.eulerAngles.z, 3);
        Assert.Equal(180, character.pivotShield.transform.rotation.eulerAngles.z, 3);
        Assert.True(character.pivot.active);
        Assert.False(character.pivotShield.active);
        Play("Joystick1Button6");
        Assert.False(character.pivot.active);
        Assert.True(character.pivotShield.active);
    }

    [Fact]
    public void JumpLeavesThePlatformWithAPushOnlyWhileRiding()
    {
        Level();
        var player = GameObject.Find("Player");
        var body = player.GetComponent<Rigidbody2D>();
        Assert.False(body.simulated);
        // The jump comes on the second line while the stick is held at (1, 0.5). The expected
        // velocity (3, 1.5) is three times the stick, and Vector3 equality allows 1e-5.
        Play("Horizontal=1 Vertical=0.5", "Horizontal=1 Vertical=0.5 Joystick1Button7");
        Assert.Null(player.transform.parent);
        Assert.True(body.simulated);
        Assert.Equal(new Vector3(3, 1.5f), body.velocity);
        Assert.Equal("jump", Get<Sounds>("Sounds").effects.clip.name);
        Assert.True(player.GetComponent<Character>().first);
        // Off the platform, a second press leaves the velocity as it was.
        Play("Horizontal=1 Vertical=0.5", "Horizontal=1 Vertical=0.5 Joystick1Button6");
        Assert.Equal(new Vector3(3, 1.5f), body.velocity);
    }

    [Fact]
    public void PlatformsMoveReverseAndCatchThePlayer()
    {
        Level();
        Vector3 Position(string name) => GameObject.Find(name).transform.position;
        var player = GameObject.Find("Player");
        var before = new[] { Position("Platform1"), Position("Platform2"), Position("Platform3"), Position("Player") };
        // One 0.1 s frame: Platform1 moves 0.05 along x, Platform2 with upDown moves along y, and
        // static Platform3 does not move. The player, seated on Platform1 when the level was
        // built, is carried 0.05 with it.
        Play("");
        Assert.Equal(before[0] + new Vector3(0.05f, 0), Position("Platform1"));
        Assert.Equal(before[1] + new Vector3(0, 0.05f), Position("Platform2"));
        Assert.Equal(before[2], Position("Platform3"));
        Assert.Equal(before[3] + new Vector3(0.05f, 0), Position("Player"));
        // A touch in the frame right after leaving does not seat the player again; the same touch
        // after another 0.5 s does.
        Play("Joystick1Button6", "touch Player Platform1");
        Assert.Null(player.transform.parent);
        Play("+0.5", "touch Player Platform1");
        Assert.Equal("Platform1", player.transform.parent.gameObject.name);
        Assert.False(player.GetComponent<Rigidbody2D>().simulated);
        Assert.True(player.GetComponent<Character>().pivot.active);
        // After 2 s, the platform's interval, its speed has turned negative.
        Play("+2");
        Assert.True(Get<TestCollisionScript>("Platform1").speed < 0);
    }

    [Fact]
    public void CameraScrollsOnceThePlayerHasJumped()
    {
        Level();
        var camera = GameObject.Find("Camera").transform;
        Play("");
        Assert.Equal(0, camera.position.x);
        Play("Joystick1Button6", "");
        // 0.1 matches two steps of 0.05, the camera distance the host sets.
        Assert.Equal(0.1, camera.position.x, 3);
    }

    [Fact]
    public void FallingTwelveBehindTheBarrierEndsTheRun()
    {
        Level();
        var controller = Get<Controller>("Controller");
        var player = GameObject.Find("Player").transform;
        // The barrier starts at x 0 with the camera; a player at -11.5 keeps the run going and one
        // at -12.5 ends it.
        player.position = new Vector3(-11.5f, 1);
        Play("");
        Assert.True(controller.runing);
        player.position = new Vector3(-12.5f, 1);
        Play("");
        Assert.False(controller.runing);
        Assert.True(controller.finalScreen.active);
    }

    [Fact]
    public void OnlyThePlayerCollectsCoins()
    {
        Level();
        var coin = GameObject.Find("Coin1");
        Play("touch Coin1 Floor");
        // Compared through the engine's ==, a destroyed coin equals null. Touching the floor
        // leaves the coin, touching the player removes it, and two coins score 20.
        Assert.True(coin != null);
        Play("touch Coin1 Player", "touch Coin2 Player");
        Assert.True(coin == null);
        Assert.Equal("20", GameObject.Find("Score").GetComponent<Text>().text);
    }

    [Fact]
    public void EnemiesFireOnceTheRunIsOn()
    {
        Level(run: false);
        Play("+2");
        Assert.Empty(Fired());
        // Nothing is fired in 2 s before the run starts. After the start, one second brings a
        // single straight shot, fired down at 9 units a second because the enemy is turned 180°.
        Play("Joystick1Button3", "", "+1");
        var sounds = Get<Sounds>("Sounds");
        var shot = Fired().Single();
        Assert.Equal("Bullet(Clone)", shot.name);
        Assert.Equal(GameObject.Find("Enemy").transform.position, shot.transform.position);
        Assert.Equal("BulletPool", shot.transform.parent.gameObject.name);
        Assert.Equal(new Vector3(0, -9), shot.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal("bullet", sounds.effects.clip.name);
        sounds.effects.Stop();
        // At 1.2 s, Enemy2's startingTime, its bullet appears at rest on Enemy2, and the effect
        // source plays again after the stop above.
        Play("+0.2");
        var still = GameObject.Find("Bullet2(Clone)");
        Assert.Equal(GameObject.Find("Enemy2").transform.position, still.transform.position);
        Assert.Equal(new Vector3(0, 0), still.GetComponent<Rigidbody2D>().velocity);
        Assert.True(sounds.effects.isPlaying);
        Play("+0.5");
        // Half a second more brings the count to four.
        Assert.Equal(4, Fired().Count);
    }

    [Fact]
    public void Bullet2HomesAndAHitEndsTheRun()
    {
        Level();
        Play("", "+1.2", "");
        var homing = GameObject.Find("Bullet2(Clone)");
        var toPlayer = GameObject.Find("Player").transform.position - homing.transform.position;
        // After 1.2 s the homing bullet moves toward the player at speed 3.
        Assert.Equal(toPlayer.normalized * 3, homing.GetComponent<Rigidbody2D>().velocity);
        Play("touch Bullet(Clone) Platform1");
        Assert.Null(GameObject.Find("Bullet(Clone)"));
        // The straight bullet vanishes on a platform; the homing one vanishes on the player and
        // ends the run.
        Play("touch Bullet2(Clone) Player");
        Assert.True(homing == null);
        Assert.False(Get<Controller>("Controller").runing);
    }

    [Fact]
    public void ShieldRemovesABullet()
    {
        Level();
        Play("Joystick1Button6", "+1");
        var shot = GameObject.Find("Bullet(Clone)");
        // With the shield raised by Joystick1Button6, its trigger removes the bullet and the run
        // goes on.
        Play("touch Shield Bullet(Clone)");
        Assert.True(shot == null);
        Assert.True(Get<Controller>("Controller").runing);
    }

    [Fact]
    public void FloorEndsTheRunAndFloorAndCeilingRemoveBullets()
    {
        Level();
        Play("", "+1", "+0.5", "touch Bullet(Clone) Floor", "touch Bullet(Clone) Ceiling");
        Assert.Null(GameObject.Find("Bullet(Clone)"));
        Play("touch Player Floor");
        Assert.False(Get<Controller>("Controller").runing);
    }

    [Fact]
    public void GameOverStopsTheRunAndButtonsRestart()
    {
        Level();
        var controller = Get<Controller>("Controller");
        // After the floor ends the run, the song stops and one more second fires nothing new.
        Play("", "+1", "touch Player Floor", "+1");
        Assert.True(controller.finalScreen.active);
        Assert.False(Get<Sounds>("Sounds").songs.isPlaying);
        int fired = Fired().Count;
        Play("+1");
        Assert.Equal(fired, Fired().Count);
        // Joystick1Button1 after game over reloads the level, giving a new Controller with its
        // final screen hidden. Joystick1Button3 after a second game over returns to the title.
        Play("Joystick1Button1");
        Assert.NotSame(controller, Get<Controller>("Controller"));
        Assert.False(Get<Controller>("Controller").finalScreen.active);
        Play("touch Player Floor", "Joystick1Button3");
        Assert.Equal("prueba1", World.scene);
    }

    [Fact]
    public void ReachingTheGoalWinsAndTheWinnerScreenShowsFiveSecondsLater()
    {
        Level();
        var final = Get<Final>("Goal");
        // The contact comes before its frame advances the clock by 0.1 s. With 4.7, 0.1 and 0.1 s
        // more, the winner screen is due 5 s after the contact and appears on the last of these,
        // with the world's 1e-6 tolerance absorbing rounding.
        Play("touch Player Goal");
        Assert.False(Get<Controller>("Controller").runing);
        Assert.Equal("win", Get<Sounds>("Sounds").onWin.clip.name);
        Assert.True(Get<Sounds>("Sounds").onWin.isPlaying);
        Assert.False(final.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal("winning", Get<SpriteRenderer>("Player").sprite.name);
        // Before the winner screen shows, Joystick1Button1 changes nothing, and the same Final is
        // still there.
        Play("+4.7", "Joystick1Button1");
        Assert.False(final.winner.active);
        Assert.False(Get<Controller>("Controller").runing);
        Assert.Same(final, Get<Final>("Goal"));
        Play("+0.1");
        Assert.True(final.winner.active);
        Play("Joystick1Button1");
        Assert.NotSame(final, Get<Final>("Goal"));
        Play("touch Player Goal", "+5", "Joystick1Button3");
        Assert.Equal("prueba1", World.scene);
    }

    [Fact]
    public void SongStopsWithTheRunAndEffectsReplayTheLastClip()
    {
        Level();
        var sounds = Get<Sounds>("Sounds");
        // Joystick1Button1 here comes before the winner screen, so nothing reloads and sounds is
        // still the scene's component.
        Play("", "touch Player Goal", "Joystick1Button1", "");
        Assert.False(Get<Controller>("Controller").runing);
        Assert.False(sounds.songs.isPlaying);
        sounds.restartSong();
        Assert.True(sounds.songs.isPlaying);
        sounds.playEffect("die");
        sounds.effects.Stop();
        // An unknown name leaves the last clip, die, and plays it again.
        sounds.playEffect("unknown");
        Assert.Equal("die", sounds.effects.clip.name);
        Assert.True(sounds.effects.isPlaying);
    }
}
