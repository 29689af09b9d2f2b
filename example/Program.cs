// The start: scene 0 as a scene file holds it, and the host's part (frames, input, screen).
using System.Linq;
using static System.Console;
using static System.Reflection.BindingFlags;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds the scene objects that BuildScene creates. Main prints them after each step and the tests
/// read them. Each build of scene 0 overwrites them, so they always refer to the latest build.
/// </summary>
public static class Program
{
    public static GameObject ship, startPanel, gameOverPanel, asteroidPrefab, bulletPrefab;
    public static TMP_Text scoreText, livesText;
    public static GameManager gameManager;
    public static Image background;

    public static void Main()
    {
        Load();
        // The first pass uses "0", which runs zero frames and only prints the state right after
        // Load. Each later input line is either "click", or seconds followed by held input names.
        // A blank line only reprints the state. The loop ends when input runs out.
        for (var line = "0"; line != null; line = ReadLine())
        {
            var words = line.Split();
            if (line == "click")
                Click();
            else if (line != "")
                Play(float.Parse(words[0]), words[1..]);
            var position = ship.transform.position;
            var panel = startPanel.activeSelf ? "start" : gameOverPanel.activeSelf ? "game over" : "no";
            WriteLine($"{scoreText.text} | lives {livesText.text} | ship {position.x:0.0} {position.y:0.0} | background "
                + $"{background.material.mainTextureOffset.y:0.00} | asteroids {Count<Asteroids>()} | bullets {Count<Bullet>()} | {panel} panel");
        }
    }

    /// <summary>
    /// Only objects in the scene list count, so the unplaced prefabs built in BuildScene are never
    /// included.
    /// </summary>
    public static int Count<T>() => Object.scene.Count(gameObject => gameObject.GetComponent<T>() != null);

    /// <summary>
    /// LoadScene only marks scene 0 as pending. The build, and the Start call on every new script,
    /// both happen inside this first frame.
    /// </summary>
    public static void Load()
    {
        SceneManager.builder = BuildScene;
        SceneManager.LoadScene(0);
        Object.Frame(1 / 60f);
    }

    /// <summary>
    /// Acts as the button on whichever panel is active, checking the start panel first. The extra
    /// frame lets a requested scene load, or a newly enabled script start, before anything is read.
    /// </summary>
    public static void Click()
    {
        if (startPanel.activeSelf)
            gameManager.StartGame();
        else if (gameOverPanel.activeSelf)
            gameManager.RestartGame();
        Object.Frame(1 / 60f);
    }

    /// <summary>
    /// The frame count is seconds × 60, rounded up: 0.5 gives 30 frames. The inputs stay held for
    /// every one of those frames and are released afterwards.
    /// </summary>
    public static void Play(float seconds, params string[] inputs)
    {
        Input.held = inputs.ToHashSet();
        for (var frame = 0; frame < seconds * 60; frame++)
            Object.Frame(1 / 60f);
        Input.held.Clear();
    }

    static GameObject Place(float y = 0, string tag = null)
    {
        var gameObject = new GameObject { tag = tag };
        gameObject.transform.position = new Vector3(0, y);
        Object.scene.Add(gameObject);
        return gameObject;
    }

    /// <summary>
    /// Fields come as name/value pairs and may be private. An unknown name makes GetField return
    /// null, so SetValue then throws.
    /// </summary>
    static T Add<T>(GameObject gameObject, params object[] fields) where T : Component, new()
    {
        var component = gameObject.AddComponent<T>();
        for (var i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], Instance | Public | NonPublic).SetValue(component, fields[i + 1]);
        return component;
    }

    /// <summary>
    /// The index is ignored, so every load builds the same scene.
    /// </summary>
    static void BuildScene(int index)
    {
        scoreText = Add<TMP_Text>(Place());
        livesText = Add<TMP_Text>(Place());
        startPanel = Place();
        gameOverPanel = Place();
        background = Add<Image>(Place());
        Add<Parallax>(background.gameObject, "speedParallaxY", 0.1f);
        var manager = Place();
        Add<AudioSource>(manager, "clip", "soundtrack").Play();
        gameManager = Add<GameManager>(manager, "scoreText", scoreText, "startPanel", startPanel, "gameOverPanel", gameOverPanel);
        // A strip 40 wide and 1 high at y = 7, covering x from −20 to 20.
        Add<Collider2D>(Place(7, "BulletDestroyer"), "size", new Vector2(40, 1));

        // Prefabs are never added to the scene, so they get no frames and no counting. Instantiate
        // adds copies of them.
        var asteroid = asteroidPrefab = new GameObject { tag = "Asteroids" };
        Add<Rigidbody2D>(asteroid, "velocity", new Vector2(0, -1));
        Add<Collider2D>(asteroid);
        // The Death trigger sends OnDying and then Destroy to every script on the asteroid.
        Add<Animator>(asteroid).events["Death"] = ["OnDying", "Destroy"];
        Add<Asteroids>(asteroid, "explosingSound", Add<AudioSource>(asteroid, "clip", "explosion"));
        Add<EntitiesSpawner>(Place(3), "prefab", asteroid);

        var bullet = bulletPrefab = new GameObject();
        Add<Rigidbody2D>(bullet);
        Add<Collider2D>(bullet, "size", new Vector2(0.2f, 0.2f));
        Add<Bullet>(bullet);

        ship = Place(-4, "Player");
        Add<Rigidbody2D>(ship);
        Add<Collider2D>(ship);
        Add<Animator>(ship);
        Add<AudioSource>(ship, "clip", "shoot");
        // bullerPos is the ship's own transform.
        Add<Player>(ship, "bulletPrefab", bullet, "bullerPos", ship.transform, "myLifeText", livesText);
    }
}
