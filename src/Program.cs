/*
 * Registers builders for the Game and Final scenes, then runs a console loop. Each input line
 * becomes one 0.1 s Engine.Step with the named keys held, after which every object in the scene is
 * printed on one line.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the editor's part on the stand-in for Unity in stubs/: builds the scenes Game and Final,
/// then plays one frame of 0.1 s per typed line, whose words name the keys held.
/// </summary>
public static class Program
{
    public static void Scenes()
    {
        // The builders run only when Engine.Step begins the frame after LoadScene, and they build
        // into an emptied scene.
        SceneManager.scenes["Game"] = Game;
        SceneManager.scenes["Final"] = Final;
    }

    static void Game()
    {
        var ground = new GameObject("Ground") { layer = 8 };
        ground.transform.position = new Vector3(0, -4, 0);
        ground.AddComponent<Collider2D>().size = new Vector2(40, 1);

        var player = new GameObject("Player");
        player.transform.position = new Vector3(-5, -3, 0);
        player.AddComponent<Collider2D>();
        var scr_Player = player.AddComponent<Scr_Player>();
        scr_Player.rb = player.AddComponent<Rigidbody2D>();
        scr_Player.MovementSpeed = 5;
        scr_Player.Jump = 6;
        // The mask is 1 << 8 = 256, so a Raycast with it sees only layer-8 objects. The field is
        // private, so renaming it makes GetField return null and this line throw.
        typeof(Scr_Player).GetField("capaSuelo", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(scr_Player, (LayerMask)(1 << ground.layer));
        scr_Player.Puntuacion = new GameObject("Puntuacion").AddComponent<Text>();
        scr_Player.Gravedad = new GameObject("Gravedad").AddComponent<Text>();
        scr_Player.Gravedad.text = "G Baja";

        // Made outside the scene, Enemy and Points serve only as originals for Instantiate.
        // Instantiate points a copy's self-references at the copy, so each spawned enemy's Enemy
        // field refers to itself.
        var enemy = new GameObject("Enemy", false);
        enemy.AddComponent<Collider2D>();
        var scr_Enemy = enemy.AddComponent<Scr_Enemy>();
        scr_Enemy.VelocidadRot = 180;
        scr_Enemy.VelocidadBajada = -2;
        scr_Enemy.Enemy = enemy;
        var enemySpawner = new GameObject("EnemySpawner").AddComponent<Scr_EnemySpawner>();
        enemySpawner.Enemy = enemy;
        enemySpawner.WaitTime = 3;

        var points = new GameObject("Points", false);
        points.AddComponent<Collider2D>().isTrigger = true;
        points.AddComponent<Scr_Points>().WaitTime = 1;
        new GameObject("PointSpawner").AddComponent<Scr_PointSpawner>().Points = points;
        // This point sits two units right of the player. At 0.5 a frame under RightArrow, the 1 by
        // 1 boxes touch after two frames, when their centres are 1 apart.
        UnityEngine.Object.Instantiate(points, new Vector3(-3, -3, 0), Quaternion.Euler(0, 0, 0));
    }

    static void Final()
    {
        var score = new GameObject("Score");
        score.AddComponent<ShowLastTIme>().Score = score.AddComponent<Text>();
        new GameObject("Button").AddComponent<SceneChanger>();
    }

    /// <summary>
    /// Presses the Final scene's button, as its onClick would.
    /// </summary>
    public static void Click() => GameObject.Find("Button")?.GetComponent<SceneChanger>().ChangeScene("Game");

    public static void Main()
    {
        Scenes();
        SceneManager.LoadScene("Game");
        for (string line; (line = Console.ReadLine()) != null;)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Clicking before the step lets Game build at the start of this same frame.
            if (words.Contains("click")) Click();
            Engine.Step(0.1f, words.Where(Enum.GetNames<KeyCode>().Contains).Select(Enum.Parse<KeyCode>).ToArray());
            Console.WriteLine(string.Join("  ", Engine.Scene.Select(Describe)));
        }
    }

    static string Describe(GameObject g)
    {
        var t = g.transform;
        var s = $"{g.name} ({t.position.x:0.##}, {t.position.y:0.##})";
        // For a turn about z only, the rotation is (0, 0, sin a/2, cos a/2), so 2·atan2(z, w)
        // gives a back in degrees; z = w = 0.7071 prints 90.
        if (g.GetComponent<Scr_Enemy>() != null) s += $" turn {2 * MathF.Atan2(t.rotation.z, t.rotation.w) * 180 / MathF.PI:0} facing {t.localScale.x}";
        var text = g.GetComponent<Text>();
        return text == null ? s : $"{s} \"{text.text}\"";
    }
}
