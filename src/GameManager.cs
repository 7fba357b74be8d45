/*
 * Turns a player death into a delayed game-over signal for other listeners.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static event System.Action OnGameOver;

    [SerializeField] private float timeToRestart = 3f;

    private void Start()
    {
        HazardTriggerCheck.OnPlayerDeath += HandlePlayerDeath;
    }

    private void HandlePlayerDeath()
    {
        // Hands the delay (3 seconds by default) and a callback that raises OnGameOver to
        // Timer.SetTimer.
        Timer.SetTimer(timeToRestart, () =>
        {
            OnGameOver?.Invoke();
        });
    }

    private void OnDestroy()
    {
        HazardTriggerCheck.OnPlayerDeath -= HandlePlayerDeath;
    }
}
