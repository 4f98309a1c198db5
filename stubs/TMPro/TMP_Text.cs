// Stand-in for TextMeshPro (TMPro): TMP_Text, TextMeshProUGUI, TextMeshPro and TMP_Dropdown keep their text, colour
// and options; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] string m_text = "";
        public virtual string text { get => m_text; set => m_text = value ?? ""; }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }

    public class TMP_Dropdown : Selectable
    {
        public class OptionData
        {
            public string text { get; set; }
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }

        public class DropdownEvent : UnityEvent<int> { }

        TMP_Text m_CaptionText;
        int m_Value;
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        // A scene's dropdown shows its choice in a caption text child; one is made here when first asked for.
        public TMP_Text captionText
        {
            get
            {
                if (m_CaptionText == null)
                {
                    GameObject label = new GameObject("Label");
                    label.transform.SetParent(transform, false);
                    m_CaptionText = label.AddComponent<TextMeshProUGUI>();
                }
                return m_CaptionText;
            }
            set => m_CaptionText = value;
        }

        public int value
        {
            get => m_Value;
            set
            {
                int v = Mathf.Clamp(value, 0, Mathf.Max(0, options.Count - 1));
                if (v == m_Value) return;
                m_Value = v;
                RefreshShownValue();
                onValueChanged.Invoke(v);
            }
        }

        public void AddOptions(List<string> texts)
        {
            foreach (string t in texts) options.Add(new OptionData(t));
            RefreshShownValue();
            // the list a player picks from: one "Item i: text" button per option, as Unity names the list's items
            foreach (Transform t in new List<Transform>(GetComponentsInChildren<Transform>(true)))
                if (t.name.StartsWith("Item ")) Object.DestroyImmediate(t.gameObject);
            for (int i = 0; i < options.Count; i++)
            {
                int index = i;
                GameObject item = new GameObject("Item " + i + ": " + options[i].text);
                item.transform.SetParent(transform, false);
                item.AddComponent<Button>().onClick.AddListener(() => value = index);
            }
        }

        public void RefreshShownValue()
        {
            captionText.text = m_Value < options.Count ? options[m_Value].text : "";
        }
    }
}
