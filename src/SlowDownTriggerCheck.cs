/*
 * Raises the slow-down event when the player enters while dodging.
 */
using UnityEngine;

public class SlowDownTriggerCheck : MonoBehaviour
{
    public static event System.Action OnSlowDown;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.TryGetComponent<PlayerController>(out PlayerController player) && player.GetPlayerState() == EPlayerState.Dodge)
        {
            OnSlowDown?.Invoke();
        }

        // It is destroyed on any entering collider, so it triggers at most once.
        Destroy(this.gameObject);
    }
}
