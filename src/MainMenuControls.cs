using UnityEngine;
using UnityEngine.EventSystems;

public class MainMenuControls : MonoBehaviour
{
    [SerializeField] GameObject playButton;
    [SerializeField] GameObject targetButton;
    [SerializeField] bool disableAfterStart = false;

    private void Start()
    {
        // If set, the menu starts hidden, and OnEnable places the selection when it is shown
        // later.
        if (disableAfterStart)
        {
            gameObject.SetActive(false);
        }
        else
        {
            EventSystem.current.SetSelectedGameObject(playButton);
            // This is called directly because selecting through code may not raise OnSelect, so
            // the cursor would not move.
            playButton.GetComponent<ButtonSelectionReceiver>().SetSelected();
        }
    }

    private void OnEnable()
    {
        EventSystem.current.SetSelectedGameObject(playButton);
        playButton.GetComponent<ButtonSelectionReceiver>().SetSelected();
    }

    public void ManualSelection()
    {
        EventSystem.current.SetSelectedGameObject(targetButton);
    }
}
