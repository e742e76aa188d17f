// Stand-in for the Unity engine's UI (not the engine): graphics keep what they would show; buttons
// hold their listeners and are selected through the EventSystem.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;

        /// <summary>The alpha the last CrossFadeAlpha asked for, applied at once.</summary>
        public float crossFadeAlpha { get; private set; } = 1f;

        public RectTransform rectTransform => transform as RectTransform;

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            crossFadeAlpha = alpha;
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        private float fill = 1f;

        /// <summary>Kept within 0..1.</summary>
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Selectable : Behaviour
    {
        /// <summary>Makes this the EventSystem's selected object.</summary>
        public void Select()
        {
            EventSystem.current?.SetSelectedGameObject(gameObject);
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && isActiveAndEnabled)
            {
                onClick.Invoke();
            }
        }

        public class ButtonClickedEvent
        {
            private readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) => listeners.Add(call);

            public void RemoveListener(Action call) => listeners.Remove(call);

            public void Invoke()
            {
                foreach (Action call in listeners.ToArray())
                {
                    call();
                }
            }
        }
    }

    public class ScrollRect : Behaviour
    {
        public Vector2 normalizedPosition { get; set; } = new Vector2(0, 1);
    }
}
