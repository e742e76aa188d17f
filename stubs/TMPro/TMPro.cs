// Stand-in for TextMesh Pro (not the package): texts keep their values and are measured plainly
// from their characters and font size.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft,
        Left,
        Right,
        MidlineRight,
        MidlineLeft,
    }

    public class TMP_FontAsset : UnityEngine.Object
    {
    }

    public class TMP_Text : Graphic
    {
        public string text { get; set; } = "";
        public float fontSize { get; set; } = 36f;
        public TMP_FontAsset font { get; set; }
        public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
        public bool isRightToLeftText { get; set; }

        private string[] Lines => Regex.Replace(text ?? "", "<[^>]*>", "").Split('\n');

        /// <summary>The longest line at half the font size a character.</summary>
        public float preferredWidth => Lines.Max(line => line.Length) * fontSize * 0.5f;

        /// <summary>The lines at 1.2 times the font size each.</summary>
        public float preferredHeight => Lines.Length * fontSize * 1.2f;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }

    public class TMP_Dropdown : Selectable
    {
        private int valueIndex;

        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        /// <summary>Setting another value tells the listeners.</summary>
        public int value
        {
            get => valueIndex;
            set
            {
                if (valueIndex != value)
                {
                    valueIndex = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public class DropdownEvent
        {
            private readonly List<Action<int>> listeners = new List<Action<int>>();

            public void AddListener(Action<int> call) => listeners.Add(call);

            public void Invoke(int index)
            {
                foreach (Action<int> call in listeners.ToArray())
                {
                    call(index);
                }
            }
        }
    }
}
