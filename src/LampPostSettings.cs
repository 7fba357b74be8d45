/*
 * Switches a light object on and off forever at a fixed interval, or keeps it lit when permanentOn
 * is set.
 */
using DG.Tweening;
using UnityEngine;

public class LampPostSettings : MonoBehaviour
{
    [SerializeField] private bool permanentOn;
    [SerializeField] private bool startState;
    [SerializeField] private float timeBeforeStateChange = 1f;

    [SerializeField] private GameObject lightObject;

    private void Start()
    {
        if (permanentOn)
        {
            lightObject.SetActive(true);
            return;
        }

        lightObject.SetActive(startState);

        Sequence sequence = DOTween.Sequence();
        // With startState true and a 1-second interval, the light starts on, goes off at 1s and
        // back on at 2s, then repeats. Passing true makes the delays ignore time scale.
        sequence.Append(DOVirtual.DelayedCall(timeBeforeStateChange, () =>
        {
            lightObject.SetActive(!startState);
        }, true));
        sequence.Append(DOVirtual.DelayedCall(timeBeforeStateChange, () =>
        {
            lightObject.SetActive(startState);
        }, true));
        sequence.SetLoops(-1);
    }

    private void OnDestroy()
    {
        DOTween.KillAll(false);
    }
}
