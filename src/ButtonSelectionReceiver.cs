using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSelectionReceiver : MonoBehaviour, ISelectHandler
{
    [SerializeField] RectTransform cursorLocation;

    public static event Action<Vector3> OnButtonSelected;

    /// <summary>
    /// Moves the menu cursor whenever this button gains focus from keyboard, gamepad or mouse.
    /// </summary>
    public void OnSelect(BaseEventData eventData)
    {
        SetSelected();
    }

    public void SetSelected()
    {
        OnButtonSelected?.Invoke(cursorLocation.position);
    }
}
