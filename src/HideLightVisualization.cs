/*
 * Turns off the assigned sprite renderer as soon as the object awakes.
 */
using UnityEngine;

public class HideLightVisualization : MonoBehaviour
{
    [SerializeField] private SpriteRenderer spriteRenderer;

    private void Awake()
    {
        spriteRenderer.enabled = false;
    }
}
