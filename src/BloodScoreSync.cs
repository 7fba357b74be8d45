using UnityEngine;
using TMPro;

public class BloodScoreSync : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI sourceText;
    [SerializeField] private TextMeshProUGUI targetText;

    private void Start()
    {
        FinishTrigger.OnFinishReached += SyncText;
        HazardTriggerCheck.OnPlayerDeath += SyncText;
    }

    /// <summary>
    /// Copies the live drop count text onto the end screen when the level is won or lost.
    /// </summary>
    private void SyncText()
    {
        if (sourceText != null && targetText != null)
        {
            targetText.text = sourceText.text;
        }
    }

    private void OnDestroy()
    {
        FinishTrigger.OnFinishReached -= SyncText;
        HazardTriggerCheck.OnPlayerDeath -= SyncText;
    }
}
