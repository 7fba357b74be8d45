using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LosingScreen: MonoBehaviour
{
    [SerializeField] Color colorForContent;
    [SerializeField] GameObject canvas;

    [SerializeField] TextMeshProUGUI[] textToChangeColor;
    [SerializeField] Image imageToChangeColor;

    private void Start()
    {
        // Hooked before the canvas is hidden, so the screen stays hidden until game over.
        GameManager.OnGameOver += EnableScreen;

        foreach(TextMeshProUGUI text in textToChangeColor) 
        {
            text.color = colorForContent;
        }

        imageToChangeColor.color = colorForContent;

        canvas.SetActive(false);
    }

    private void EnableScreen()
    {
        canvas.SetActive(true);
    }

    public void RestartLevel()
    {
        // Reloads the active scene by build index, which resets all scene state.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    private void OnDestroy()
    {
        GameManager.OnGameOver -= EnableScreen;
    }
}
