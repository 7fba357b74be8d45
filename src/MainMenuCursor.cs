using UnityEngine;
using UnityEngine.UI;

public class MainMenuCursor: MonoBehaviour
{
    private void Start()
    {
        ButtonSelectionReceiver.OnButtonSelected += MoveCursor;
    }

    void MoveCursor(Vector3 position)
    {
        // Snaps straight to the selected button's cursor anchor, with no tween.
        transform.position = position;
    }

    private void OnDestroy()
    {
        ButtonSelectionReceiver.OnButtonSelected -= MoveCursor;
    }
}
