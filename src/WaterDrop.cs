/*
 * Empty MonoBehaviour that defines no fields, events or callbacks.
 */
using UnityEngine;

public class WaterDrop : MonoBehaviour
{
}
