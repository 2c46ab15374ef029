// Stand-in for the Unity engine's UI Dropdown (not Unity's code): a list of options and the chosen index;
// setting value (kept within the options) calls onValueChanged when it changes.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
        }

        public class DropdownEvent : UnityEvent<int> { }

        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        int m_value;

        public int value
        {
            get { return m_value; }
            set
            {
                value = Mathf.Clamp(value, 0, Mathf.Max(0, options.Count - 1));
                if (value == m_value) return;
                m_value = value;
                onValueChanged.Invoke(value);
            }
        }

        public void ClearOptions()
        {
            options.Clear();
            m_value = 0;
        }

        public void AddOptions(List<OptionData> list) { options.AddRange(list); }
    }
}
