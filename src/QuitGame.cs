using UnityEngine;

public class QuitGame : MonoBehaviour
{
    public void Quit()
    {
        // Has no effect in the editor; it only quits a built player.
        Application.Quit();
    }
}
