/*
 * xUnit tests that play the game through Program's Load, Click and Play. xUnit makes a new
 * instance for each test, so the constructor reloads scene 0 before every test. Each test then
 * checks the scene objects that Program keeps in its static fields.
 */
using UnityEngine;
using Xunit;
using static Program;

public class Tests
{
    public Tests() => Load();

    /// <summary>
    /// The asteroid copy goes straight into the scene at (0, y), bypassing the spawner.
    /// </summary>
    static Asteroids Drop(float y) => Object.Instantiate(asteroidPrefab, new Vector3(0, y), Quaternion.identity).GetComponent<Asteroids>();

    [Fact]
    public void Fire1ShootsOncePerShootRateAndAxesMoveTheShip()
    {
        Click();
        Play(3, "Fire1");
        Assert.Equal(3, Count<Bullet>());
        Play(1, "Horizontal", "-Vertical");
        // One second of input moves the ship from (0, −4) to (3, −7).
        Assert.Equal(3, ship.transform.position.x, 0.1);
        Assert.Equal(-7, ship.transform.position.y, 0.1);
    }

    [Fact]
    public void BulletsTakeTwoLifeTheFifthHitScoresAndTheDestroyerRemovesBullets()
    {
        // Placed at x = 15, still inside the destroyer's 40‑wide strip, just below its y = 7.
        var bullet = Object.Instantiate(bulletPrefab, new Vector3(15, 6), Quaternion.identity);
        Click();
        var asteroid = Drop(5);
        Play(3.1f, "Fire1");
        Assert.Equal(8, asteroid.myLife);
        Play(3, "Fire1");
        Assert.Equal("Destruction 1", scoreText.text);
        Assert.DoesNotContain(asteroid.gameObject, Object.scene);
        Assert.DoesNotContain(bullet, Object.scene);
    }

    [Fact]
    public void StartPanelPausesUntilStartThenAsteroidsSpawnAndTheBackgroundScrolls()
    {
        Play(3);
        Assert.True(startPanel.activeSelf);
        Assert.Equal(0, background.material.mainTextureOffset.y);
        Click();
        Play(2.05f);
        Assert.False(startPanel.activeSelf);
        // Scrolling stayed at 0 before the click. Over 2.05 seconds at a speed of 0.1 it reaches
        // about 0.2.
        Assert.Equal(0.2, background.material.mainTextureOffset.y, 0.01);
        var position = Object.FindObjectOfType<Asteroids>().transform.position;
        Assert.InRange(position.x, -8, 7);
        // A remainder of 0 means a whole-number x, as Random.Range returns ints.
        Assert.Equal(0, position.x % 1);
        Assert.Equal(6, position.y, 0.1);
        Play(2);
        Assert.Equal(2, Count<Asteroids>());
    }

    [Fact]
    public void LiveAsteroidsCostLivesUntilGameOverAndRestartLoadsSceneZero()
    {
        Click();
        var asteroid = Drop(-3);
        // A dying asteroid that reaches the ship takes no life, and the bullets leave its life at
        // 10.
        asteroid.dying = true;
        Play(0.5f, "Fire1");
        Assert.Equal("3", livesText.text);
        Assert.Equal(10, asteroid.myLife);
        // Each further live asteroid costs one life, until 0 shows the game-over panel.
        for (var lives = 2; lives >= 0; lives--)
        {
            Drop(-3);
            Play(0.1f);
            Assert.Equal(lives.ToString(), livesText.text);
        }
        Assert.True(gameOverPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(gameManager.GetComponent<AudioSource>().isPlaying);
        // The first click returns to the start panel; the second starts a new game with 3 lives.
        Click();
        Assert.True(startPanel.activeSelf);
        Click();
        Assert.Equal("3", livesText.text);
    }
}
