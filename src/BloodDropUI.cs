using UnityEngine;
using TMPro;

public class BloodDropUI : MonoBehaviour
{
    [SerializeField] TMP_Text bloodDropCountText;

    /// <summary>
    /// The count lives in this component and starts at zero with each scene load.
    /// </summary>
    int bloodDropCount = 0;

    private void Start()
    {
        BloodDrop.OnCollectBloodDrop += UpdateBloodDropCount;
        bloodDropCountText.text = "X " + bloodDropCount.ToString();
    }

    private void UpdateBloodDropCount()
    {
        bloodDropCount++;
        bloodDropCountText.text = "X " + bloodDropCount.ToString();
    }

    private void OnDestroy()
    {
        BloodDrop.OnCollectBloodDrop -= UpdateBloodDropCount;
    }
}
