using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HolyWater : MonoBehaviour
{
    [SerializeField] private GameObject waterDropPrefab; // Prefab des Wassertropfens
    [SerializeField] private float dropInterval = 2f;    // Zeit zwischen jedem Wassertropfen
    [SerializeField] private Transform spawnPoint;       // Startpunkt des Wasserstrahls

    /// <summary>
    /// The coroutine ends when this object is disabled and is not restarted on re-enable.
    /// </summary>
    private void Start()
    {
        // Startet eine Coroutine, die regelmäßig Wassertropfen instanziiert
        StartCoroutine(DropWater());
    }

    /// <summary>
    /// The first drop spawns at once, then one every dropInterval; with 2 s that is 0 s, 2 s, 4 s.
    /// </summary>
    private IEnumerator DropWater()
    {
        // Endlosschleife für das Senden von Tropfen
        while (true)
        {
            // Instanziiert einen Wassertropfen an der festgelegten Stelle
            Instantiate(waterDropPrefab, spawnPoint.position, Quaternion.identity);

            // Warte für die festgelegte Zeit, bevor der nächste Tropfen kommt
            yield return new WaitForSeconds(dropInterval);
        }
    }
}
