/*
 * Pickup that raises a static event shared by all drops when a PlayerController enters its
 * trigger, then deactivates itself.
 */
using System;
using UnityEngine;

public class BloodDrop : MonoBehaviour
{
      public static event Action OnCollectBloodDrop;
      
      private void OnTriggerEnter2D(Collider2D collision)
      {
        Debug.Log("Enter2D?");
        if(!collision.TryGetComponent(out PlayerController player))
        {
            return;
        }
        // Action für BloodCollect
        OnCollectBloodDrop();

        // Deactivating stops further trigger callbacks, so each drop is collected once.
        gameObject.SetActive(false);
      }
}
