/*
 * Each test starts with Load, which registers the builders, loads a scene and runs one key-free
 * frame so every Start has run. It then steps 0.1 s frames with chosen keys and checks motion,
 * jumping, gravity, scoring, enemy spawning and the Final scene.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

// One class, so the tests run one at a time on the static stand-in.
public class GameTests
{
    static Scr_Player Load(string scene)
    {
        Program.Scenes();
        SceneManager.LoadScene(scene);
        Engine.Step(0.1f);
        return GameObject.Find("Player")?.GetComponent<Scr_Player>();
    }

    [Fact]
    public void ArrowsMoveThePlayer()
    {
        var player = Load("Game");
        float x = player.transform.position.x;
        Engine.Step(0.1f, KeyCode.RightArrow);
        Assert.Equal(x + player.MovementSpeed * 0.1f, player.transform.position.x, 3);
        Engine.Step(0.1f, KeyCode.LeftArrow);
        Engine.Step(0.1f, KeyCode.LeftArrow);
        // The first LeftArrow frame undoes the RightArrow one; the second ends 0.5 left of the
        // start.
        Assert.Equal(x - player.MovementSpeed * 0.1f, player.transform.position.x, 3);
    }

    [Fact]
    public void SpaceJumpsFromTheGroundOrWithinAQuarterSecondOfLeavingIt()
    {
        var player = Load("Game");
        // Landing is judged by the bottom before the move. The resting player's bottom equals the
        // ground top, -3.5, so it is snapped to y -3 with no vertical speed.
        Assert.Equal(0, player.rb.velocity.y);
        Engine.Step(0.1f, KeyCode.Space);
        float jumped = player.rb.velocity.y;
        Assert.True(jumped > 0);
        Engine.Step(0.1f);
        // Space must be released for a frame, since GetKeyDown needs the key absent the frame
        // before. This press comes 0.2 s after the jump, within the quarter second, and restores
        // the same speed.
        Engine.Step(0.1f, KeyCode.Space);
        Assert.Equal(jumped, player.rb.velocity.y, 3);
        Engine.Step(0.1f);
        Engine.Step(0.1f, KeyCode.Space);
        Assert.True(player.rb.velocity.y < jumped - 0.5f);
    }

    [Fact]
    public void LeftShiftTogglesGravity()
    {
        var player = Load("Game");
        Engine.Step(0.1f, KeyCode.LeftShift);
        Assert.Equal(2f, player.rb.gravityScale);
        Assert.Equal("G Alta", player.Gravedad.text);
        Engine.Step(0.1f);
        Engine.Step(0.1f, KeyCode.LeftShift);
        Assert.Equal(0.5f, player.rb.gravityScale);
        Assert.Equal("G Baja", player.Gravedad.text);
    }

    [Fact]
    public void WalkingIntoAPointScoresAndPlacesTheNextAtRandom()
    {
        var player = Load("Game");
        var first = GameObject.Find("Points");
        // On the second frame the player reaches -4, 1 from the point at -3, so the trigger fires
        // and Puntos rises within that step.
        Engine.Step(0.1f, KeyCode.RightArrow);
        Engine.Step(0.1f, KeyCode.RightArrow);
        Assert.Equal(1, player.Puntos);
        var next = Assert.Single(Engine.Scene, g => g.name == "Points");
        Assert.NotSame(first, next);
        Assert.InRange(next.transform.position.x, -8, 8);
        Assert.InRange(next.transform.position.y, -4, 3);
        Assert.Equal(MathF.Round(next.transform.position.y), next.transform.position.y);
        // The text lags a frame because Update runs before contacts in a step.
        Engine.Step(0.1f);
        Assert.Equal("1", player.Puntuacion.text);
    }

    [Fact]
    public void EnemiesSpawnEveryWaitTimeThenSpinFallAndGoBelowMinusFive()
    {
        Load("Game");
        // The first enemy was added after that frame's behaviours were listed, so it has not moved
        // yet.
        var enemy = Assert.Single(Engine.Scene, g => g.name == "Enemy");
        Assert.Equal(0, enemy.transform.position.x);
        Assert.Equal(0, enemy.transform.position.y);
        Engine.Step(0.1f);
        Assert.Equal(1, Math.Abs(enemy.transform.localScale.x));
        Assert.NotEqual(0, enemy.transform.rotation.z);
        Assert.True(enemy.transform.position.y < 0);
        int frames = 1;
        for (; frames < 50 && !Engine.Scene.Any(g => g.name == "Enemy" && g != enemy); frames++)
        {
            Engine.Step(0.1f);
            Assert.Equal(enemy.transform.position.y > -5, Engine.Scene.Contains(enemy));
        }
        float waitTime = GameObject.Find("EnemySpawner").GetComponent<Scr_EnemySpawner>().WaitTime;
        // With WaitTime 3, the second enemy must appear at frame 30 or 31.
        Assert.InRange(frames * 0.1f, waitTime - 0.01f, waitTime + 0.11f);
    }

    [Fact]
    public void TouchingAnEnemyShowsTheScoreOnFinalButTheGroundEndsNothing()
    {
        var player = Load("Game");
        // Ten frames carry the player from -5 to 0 along the ground, past the point; touching the
        // ground must not end the game.
        for (int i = 0; i < 10; i++) Engine.Step(0.1f, KeyCode.RightArrow);
        Assert.NotNull(GameObject.Find("Player"));
        // Up to 30 idle frames wait for an enemy to reach the player and replace Game with Final.
        for (int i = 0; i < 30 && GameObject.Find("Player") != null; i++) Engine.Step(0.1f);
        Assert.True(player.Puntos >= 1);
        Assert.Equal("Score: " + player.Puntos, GameObject.Find("Score").GetComponent<Text>().text);
    }

    [Fact]
    public void ClickOnFinalLoadsANewGame()
    {
        Load("Final");
        Program.Click();
        Engine.Step(0.1f);
        // A fresh Game build makes new components, so the score starts again at 0.
        var player = GameObject.Find("Player").GetComponent<Scr_Player>();
        Assert.Equal(0, player.Puntos);
        Assert.Equal("0", player.Puntuacion.text);
    }
}
