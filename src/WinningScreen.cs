using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WinningScreen : MonoBehaviour
{
    [SerializeField] Color colorForContent;
    [SerializeField] GameObject canvas;

    [SerializeField] TextMeshProUGUI[] textToChangeColor;
    [SerializeField] Image imageToChangeColor;

     
    private void Start()
    {
        FinishTrigger.OnFinishReached += EnableScreen;

        foreach (TextMeshProUGUI text in textToChangeColor)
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

    public void GoToNextLevel()
    {
        // The next level is the next build index, so the scene order in the build settings sets
        // the level order.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    private void OnDestroy()
    {
        FinishTrigger.OnFinishReached -= EnableScreen;
    }
}
