/*
 * Holds the score and switches between start, playing and game-over states by setting
 * Time.timeScale, toggling the panels and enabling the Player component so its input stops while
 * paused. The score label is redrawn every frame from score, which asteroids raise.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;


public class GameManager : MonoBehaviour
{
    [SerializeField] TMP_Text scoreText;
    public int score;

    [SerializeField] GameObject startPanel;
    [SerializeField] GameObject gameOverPanel;

    Player player;

    [SerializeField] AudioSource soundTrack;


    private void Start()
    {
        startPanel.SetActive(true);
        gameOverPanel.SetActive(false);
        Time.timeScale = 0;
        player = FindObjectOfType<Player>();
        player.enabled = false;
        soundTrack = GetComponent<AudioSource>();
        
    }

    private void Update()
    {
        scoreText.text = "Destruction " + score.ToString();
    }

    public void StartGame()
    {
        Time.timeScale = 1;
        startPanel.SetActive(false);
        gameOverPanel.SetActive(false);
        player.enabled = true;
    }

    public void GameOver()
    {
        player.enabled = false;
        Time.timeScale = 0;
        soundTrack.Stop();
        gameOverPanel.SetActive(true);
    }

    public void RestartGame()
    {
        // Loads the scene at build index 0 in single mode, replacing the current scene's objects.
        SceneManager.LoadScene(0);
    }
}
