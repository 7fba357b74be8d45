/*
 * Pickup that inverts the entering player's controls, then deactivates; colliders without a
 * PlayerController are ignored.
 */
using UnityEngine;

public class Garlic : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(!collision.TryGetComponent(out PlayerController player))
        {
            return;
        }
        player.InvertControls();
        gameObject.SetActive(false);
    }
}
