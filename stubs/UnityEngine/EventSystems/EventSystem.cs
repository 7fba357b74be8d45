// Stand-in for the engine's event system (UnityEngine.EventSystems): the current selection, and OnSelect
// on the newly selected object's handlers.
using System.Linq;

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public interface ISelectHandler
    {
        void OnSelect(BaseEventData eventData);
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }
        public GameObject currentSelectedGameObject { get; private set; }

        void OnEnable() => current = this;

        void OnDisable()
        {
            if (current == this) current = null;
        }

        /// <summary>
        /// Unlike Unity, the old selection gets no OnDeselect, and null throws here instead of
        /// clearing the selection.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected)
        {
            if (selected == currentSelectedGameObject) return;
            currentSelectedGameObject = selected;
            foreach (var handler in selected.components.OfType<ISelectHandler>().ToArray())
                handler.OnSelect(new BaseEventData(this));
        }
    }
}
