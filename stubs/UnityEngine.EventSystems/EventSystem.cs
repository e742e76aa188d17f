// Stand-in for the Unity engine's event system (not the engine): it keeps the selected object, tells
// it when it is selected, and carries a click to the clicked object's handlers.
using System.Linq;

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left,
            Right,
            Middle,
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public InputButton button { get; set; }
    }

    public interface ISelectHandler
    {
        void OnSelect(BaseEventData eventData);
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class EventSystem : MonoBehaviour
    {
        private static EventSystem currentValue;

        /// <summary>The scene's event system.</summary>
        public static EventSystem current
        {
            get
            {
                if (!currentValue)
                {
                    currentValue = FindObjectOfType<EventSystem>();
                }
                return currentValue;
            }
            set => currentValue = value;
        }

        public GameObject currentSelectedGameObject { get; private set; }

        /// <summary>Selecting the object already selected does nothing.</summary>
        public void SetSelectedGameObject(GameObject selected)
        {
            if (selected == currentSelectedGameObject)
            {
                return;
            }
            currentSelectedGameObject = selected;
            if (selected == null)
            {
                return;
            }
            foreach (ISelectHandler handler in selected.components.OfType<ISelectHandler>().ToList())
            {
                if (handler is Behaviour b && b.isActiveAndEnabled)
                {
                    handler.OnSelect(new BaseEventData(this));
                }
            }
        }

        /// <summary>A left click: selects the object, then calls its pointer-click handlers.</summary>
        public void Click(GameObject clicked)
        {
            SetSelectedGameObject(clicked);
            foreach (IPointerClickHandler handler in clicked.components.OfType<IPointerClickHandler>().ToList())
            {
                if (handler is Behaviour b && b.isActiveAndEnabled)
                {
                    handler.OnPointerClick(new PointerEventData(this) { button = PointerEventData.InputButton.Left });
                }
            }
        }
    }
}
