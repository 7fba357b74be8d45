using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelector: MonoBehaviour
{
    [SerializeField] Button button;

    [SerializeField] int level;

    void Start()
    {
        button.onClick.AddListener(() =>
        {
            // The level is a build index; the time scale is reset because the game may have been
            // paused when it stopped.
            SceneManager.LoadScene(level);
            Time.timeScale = 1f;
        });
    }
}
