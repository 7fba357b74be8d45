using UnityEngine;

public class MainMenuMusicController : MonoBehaviour
{
    void Start()
    {
        Debug.Log("Attempting to start music");

        // The returned playing ID is logged so a failed post shows up in the console.
        uint result = AkSoundEngine.PostEvent("Music", gameObject);
  
        Debug.Log("GameObject: " + gameObject.name + "with PlayingID: " + result);
    }
}
