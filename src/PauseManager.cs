using System;
using UnityEngine;
using UnityEngine.UI;

public class PauseManager : MonoBehaviour
{
    #region Events
    public static event Action<bool> OnPauseStateChanged;
    #endregion

    [SerializeField] Color panelColor;
    [SerializeField] Image pausePanel;

    public GameObject pauseMenu;
    private bool isPaused = false;
    private bool isGameOver = false;

    void Start()
    {
        InputReceiver.OnPause += TogglePause;

        FinishTrigger.OnFinishReached += SetGameOver;
        GameManager.OnGameOver += SetGameOver;

        pausePanel.color = panelColor;
    }

    /// <summary>
    /// After a win or game over, pausing is ignored so it cannot hide or override the end screens.
    /// </summary>
    public void TogglePause()
    {
        if (isGameOver)
            return;

        isPaused = !isPaused;

        if (isPaused)
        {
            PauseGame();
        }
        else
        {
            ResumeGame();
        }
    }

    void PauseGame()
    {
        // A time scale of 0 stops physics and scaled time; DOTween timers wait only if they use
        // scaled time.
        Time.timeScale = 0f;
        pauseMenu.SetActive(true);

        // The menu is moved to the camera so it appears on screen wherever the level has scrolled.
        pauseMenu.transform.position = Camera.main.transform.position;

        Debug.Log("Paused!");
        OnPauseStateChanged?.Invoke(true);
    }


    void ResumeGame()
    {
        Time.timeScale = 1f;
        pauseMenu.SetActive(false);

        Debug.Log("Resumed!");
        OnPauseStateChanged?.Invoke(false);
    }

    void SetGameOver() { isGameOver = true; }

    private void OnDestroy()
    {
        InputReceiver.OnPause -= TogglePause;

        FinishTrigger.OnFinishReached -= SetGameOver;
        GameManager.OnGameOver -= SetGameOver;
    }
}
