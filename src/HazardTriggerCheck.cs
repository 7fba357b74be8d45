/*
 * Raises the death event and plays loss audio when the player overlaps this hazard, once per
 * instance.
 */
using UnityEngine;

public class HazardTriggerCheck : MonoBehaviour
{
    [SerializeField] private bool isLight;

    public static event System.Action OnPlayerDeath;

    bool isDead;
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (isDead)
        {
            return;
        }

        if (!collision.TryGetComponent<PlayerController>(out PlayerController player))
        {
            return;
        }

        // Light hazards only kill while the player is in the Dodge state, and other hazards kill
        // in any state.
        if (isLight && player.GetPlayerState() != EPlayerState.Dodge)
        {
            return;
        }

        isDead = true;
        OnPlayerDeath?.Invoke();

        Debug.Log("Lose VO is Playing!");
        AkSoundEngine.PostEvent("Lose_VO", this.gameObject);
    }
}
