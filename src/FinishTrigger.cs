/*
 * When the player enters this trigger, it posts win audio chosen by scene name and raises
 * OnFinishReached for listeners such as the camera scroller.
 */
using UnityEngine;

public class FinishTrigger : MonoBehaviour
{
    public static event System.Action OnFinishReached;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.TryGetComponent<PlayerController>(out PlayerController player))
        {
            return;
        }

        Debug.Log("Win VO is Playing!");
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Movement Test_Church")
        {
            AkSoundEngine.PostEvent("Win_VO_Final", this.gameObject);
            AkSoundEngine.PostEvent("WinMusic", this.gameObject);
        }
        else
        {
            AkSoundEngine.PostEvent("Win_VO_Middle", this.gameObject);
        }

        // Raised on every player entry, not just the first.
        OnFinishReached?.Invoke();
    }
}
