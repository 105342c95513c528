// Stand-in of TextMesh Pro (TMPro): a text and a dropdown whose change of value fires its event,
// as a player's pick does.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : UnityEngine.MonoBehaviour
    {
        public string text;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        public List<OptionData> options = new List<OptionData>();
        public TMP_Text captionText = new TextMeshProUGUI();
        public TMP_Text itemText = new TextMeshProUGUI();
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();
        int Value;

        // Kept within the options when there are some.
        public int value
        {
            get { return Value; }
            set
            {
                if (options.Count > 0)
                {
                    value = System.Math.Clamp(value, 0, options.Count - 1);
                }
                if (value != Value)
                {
                    Value = value;
                    RefreshShownValue();
                    onValueChanged.Invoke(value);
                }
            }
        }

        /// <summary>
        /// Keeps the old value and caption, where TMP_Dropdown's ClearOptions also sets the value
        /// to 0 and refreshes the caption.
        /// </summary>
        public void ClearOptions()
        {
            options.Clear();
        }

        public void RefreshShownValue()
        {
            if (Value >= 0 && Value < options.Count)
            {
                captionText.text = options[Value].text;
            }
        }
    }
}
