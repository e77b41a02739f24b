// Stand-in for Unity's event system (UnityEngine.EventSystems; Unity can't run here): the host sets the tapped object and calls the handlers; no input is read here.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        // The host sets it to the object being tapped and back to null when the tap ends.
        public GameObject currentSelectedGameObject { get; set; }

        void Awake()
        {
            if (current == null) current = this;
        }

        // True while an object is selected (the host's tap is on a UI object).
        public bool IsPointerOverGameObject() => currentSelectedGameObject != null;
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }

        public Vector2 position;
        public Vector2 pressPosition;
    }

    // Base for the game's EventTriggerListener; the handlers do nothing until overridden.
    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerClick(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
    }
}
