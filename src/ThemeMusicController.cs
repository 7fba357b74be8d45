using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Tracks a fixed beat grid from the time this object started and posts the Wwise state event for
/// the active level scene.
/// </summary>
public class ThemeMusicController : MonoBehaviour
{
    private float elapsedTime = 0f;

    private bool isMusicPlaying = false;

    /// <summary>
    /// The beat period in seconds: one beat every 0.8 s.
    /// </summary>
    private const float secondsPerBeat = 0.8f;

    /// <summary>
    /// An action counts as on beat during the first 0.4 s of each 0.8 s period, so half of every
    /// beat.
    /// </summary>
    private const float threshold = 0.4f;
    private bool lastLogState = false;

    void Start()
    {
        LoadMusicForScene(SceneManager.GetActiveScene().name);

        isMusicPlaying = true;
    }

    void Update()
    {
        if (isMusicPlaying)
        {
            elapsedTime += Time.deltaTime;

            // Example: at 2.0 s elapsed, 2.0 mod 0.8 gives 0.4, which is still inside the window.
            float timeSinceLastBeat = Mathf.Repeat(elapsedTime, secondsPerBeat);

            lastLogState = timeSinceLastBeat >= 0f && timeSinceLastBeat <= threshold;

        }
    }

    void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        Debug.Log("Scene loaded: " + scene.name);
        LoadMusicForScene(scene.name);
    }

    void LoadMusicForScene(string sceneName)
    {

        Debug.Log("Attempting to load music for scene: " + sceneName);

        // Scene names must match these strings exactly; any other scene only logs a warning and
        // posts nothing.
        switch (sceneName)
        {
            case "Movement Test_Graveyard":
                Debug.Log("Loading Graveyard music.");
                AkSoundEngine.PostEvent("GraveyardState", gameObject);
                break;
            case "Movement Test_Hospital":
                Debug.Log("Loading Hospital music.");
                AkSoundEngine.PostEvent("HospitalState", gameObject);
                break;
            case "Movement Test_Church":
                Debug.Log("Loading Church music.");
                AkSoundEngine.PostEvent("ChurchState", gameObject);
                break;
            default:
                Debug.LogWarning("No music associated with scene: " + sceneName);
                break;
        }
    }   
    /// <summary>
    /// Returns true when the music is not playing, so beat checks never block input in that case.
    /// </summary>
    public bool ActionIsOnBeat()
    {

        if (isMusicPlaying)
        {
            float timeSinceLastBeat = Mathf.Repeat(elapsedTime, secondsPerBeat);

            if (timeSinceLastBeat >= 0f && timeSinceLastBeat <= threshold)
            {
                Debug.Log("Input was timed correctly!");
                return true;
            }
            else
            {
                Debug.Log("Input was not timed correctly.");
                return false;
            }
        }
        else
        {
            Debug.Log("Music is not playing.");
        }

        return true;
    }

    public void OnClick()
    {
        Debug.Log("attempting music stop by OnClick.");

        
        AkSoundEngine.StopAll();
    }
}
