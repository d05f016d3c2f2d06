/*
 * Drives the game's scripts through the stub engine: each test builds a level with Program.Build,
 * steps it with Application.Frame or Click, and then asserts on scene objects, script fields, GUI
 * labels and the requested level. Build clears the scene and labels, and the constructor resets
 * time scale and input. Time.time is never reset, so timing checks count frames from the moment an
 * object spawns.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every test; without it a
    /// stopped clock or a click left set would leak into later tests.
    /// </summary>
    public GameTests()
    {
        Time.timeScale = 1;
        Input.mousePosition = new Vector3(600, 0, 0);
        Input.click = false;
    }

    static GameObject Find(string name) => Application.scene.First(o => o.name == name);
    /// <summary>
    /// Looks the player up again on each use; First throws if no object has the name.
    /// </summary>
    static character Player => Find("character").GetComponent<character>();

    static void Click(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.click = true;
        Application.Frame();
    }

    [Fact]
    public void TitleLoadsStoryOnlyOnAClickOnItsButton()
    {
        Program.Build("title");
        // Both clicks are at the same height: x 400 must leave no level requested, while x 600
        // must request the story.
        Click(400, 520);
        Assert.Null(Application.levelToLoad);
        Click(600, 520);
        Assert.Equal("story", Application.levelToLoad);
    }

    [Fact]
    public void StoryLoadsTheGame()
    {
        Program.Build("story");
        Click(600, 520);
        Assert.Equal("thebreakup", Application.levelToLoad);
    }

    [Fact]
    public void FallingObjectDropsThenLandsAndRespawnsAtTheTop()
    {
        // Debug.Log writes to the console, so capturing it exposes the "sound" lines that
        // PlayOneShot prints.
        var output = new StringWriter();
        System.Console.SetOut(output);
        Program.Build("thebreakup");
        var stein = Find("stein").transform;
        Application.Frame();
        // Build gives the stein y 50 and speed 10, so one frame at deltaTime 0.02 should move it
        // 0.2 down, to 49.8.
        Assert.Equal(50 - 10 * 0.02, stein.position.y, 3);
        stein.position = new Vector3(5, 0.1f, -16);
        Application.Frame();
        Assert.Matches("sound (splash|thud)", output.ToString());
        Assert.Equal(-0.1, Find("explosion").transform.position.y, 3);
        Assert.Equal((50f, -16f), (stein.position.y, stein.position.z));
        Assert.InRange(stein.position.x, 0, 59);
    }

    [Fact]
    public void CharacterFollowsTheMouseAndShowsItsCounters()
    {
        Program.Build("thebreakup");
        Input.mousePosition = new Vector3(400, 300, 0);
        Application.Frame();
        Assert.Equal(20, Player.transform.position.x);
        Assert.True(Player.animation.IsPlaying("step"));
        Assert.Equal("Steins caught: 0", Player.hitCounter.text);
        Assert.Equal("Health left: 2", Player.healthCounter.text);
    }

    [Fact]
    public void CaughtSteinsCountAndTheTenthEndsTheLevel()
    {
        Program.Build("thebreakup");
        var stein = Find("stein").transform;
        // Frame finds contacts before Update, so the player is still at (30, 2); the gaps of 0 and
        // 0.5 are within one unit, and the catch registers.
        stein.position = new Vector3(30, 2.5f, -16);
        Application.Frame();
        Assert.Equal(1, Player.numSteins);
        Assert.InRange(stein.position.y, 49, 50);
        Assert.Null(Application.levelToLoad);
        Player.numSteins = 9;
        stein.position = new Vector3(30, 2.5f, -16);
        Application.Frame();
        Assert.Equal("end", Application.levelToLoad);
    }

    [Fact]
    public void BombsTakeHealthUntilTimeStopsAndARestartRestoresIt()
    {
        Program.Build("thebreakup");
        var bomb = Find("bomb").transform;
        for (int health = 1; health >= 0; health--)
        {
            bomb.position = new Vector3(30, 2.5f, -16);
            Application.Frame();
            Assert.Equal(health, Player.health);
        }
        // The template explosion from Build is never in the scene, so both of these are copies
        // spawned by the two hits.
        Assert.Equal(2, Application.scene.Count(o => o.name == "explosion"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("Catch more steins?", GUI.labels);
        var stein = Find("stein").transform.position.y;
        // A timeScale of 0 makes deltaTime 0, so this frame must leave the stein where it was.
        Application.Frame();
        Assert.Equal(stein, Find("stein").transform.position.y);
        Player.numSteins = 3;
        Click(600, 660);
        Assert.Equal((0, 2, 1f), (Player.numSteins, Player.health, Time.timeScale));
    }

    [Fact]
    public void SpawnedExplosionIsDestroyedOnceItsParticlesDie()
    {
        Program.Build("thebreakup");
        Find("stein").transform.position = new Vector3(5, 0.1f, -16);
        Application.Frame();
        var explosion = Find("explosion");
        // Stub particles live one second: after 40 frames of 0.02 about 0.8 s have passed and the
        // copy stays, and 20 more frames pass 1.0 s, so it is destroyed.
        for (int i = 0; i < 40; i++) Application.Frame();
        Assert.Contains(explosion, Application.scene);
        for (int i = 0; i < 20; i++) Application.Frame();
        Assert.DoesNotContain(explosion, Application.scene);
    }
}
