// Stand-in for the Unity engine (not the real engine): UnityEngine.Events (UnityEvent,
// UnityAction) and the UI components of UnityEngine.UI as plain data. Nothing is drawn; the host
// reads the values and presses a button by calling button.onClick.Invoke().
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>Base of the events: an ordered list of listeners.</summary>
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> m_Calls = new List<Delegate>();

        /// <summary>A fresh event of the same type holding the listeners, each passed through remap.</summary>
        internal UnityEventBase CopyWith(Func<Delegate, Delegate> remap)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (Delegate call in m_Calls)
                copy.m_Calls.Add(remap(call));
            return copy;
        }

        public void RemoveAllListeners()
        {
            m_Calls.Clear();
        }

        internal void Remove(Delegate call)
        {
            int index = m_Calls.LastIndexOf(call);
            if (index >= 0)
                m_Calls.RemoveAt(index);
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            m_Calls.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            Remove(call);
        }

        /// <summary>Calls the listeners in the order they were added.</summary>
        public void Invoke()
        {
            foreach (Delegate call in m_Calls.ToArray())
                ((UnityAction)call)();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            m_Calls.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            Remove(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate call in m_Calls.ToArray())
                ((UnityAction<T0>)call)(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    /// <summary>Base of the visible UI components: a colour (white by default).</summary>
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] Color m_Color = Color.white;

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        /// <summary>Does nothing here (no sizes of pictures are known).</summary>
        public void SetNativeSize()
        {
        }
    }

    /// <summary>Base of the controls the player can use.</summary>
    public class Selectable : MonoBehaviour
    {
        [SerializeField] bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }
    }

    /// <summary>The host presses the button with onClick.Invoke() (checking interactable first, as a player could not press it otherwise).</summary>
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }
    }

    /// <summary>Setting text also sets the text of textComponent (the child Text that shows it).</summary>
    public class InputField : Selectable
    {
        [SerializeField] Text m_TextComponent;
        [SerializeField] string m_Text = "";

        public Text textComponent
        {
            get { return m_TextComponent; }
            set { m_TextComponent = value; }
        }

        public string text
        {
            get { return m_Text; }
            set
            {
                m_Text = value ?? "";
                if (m_TextComponent != null)
                    m_TextComponent.text = m_Text;
            }
        }
    }

    public class Slider : Selectable
    {
        [SerializeField] float m_Value;

        public float value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] float m_Value;

        public float value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
    }

    /// <summary>Turning a toggle on turns the other active toggles of its group off.</summary>
    public class Toggle : Selectable
    {
        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;

        public ToggleGroup group
        {
            get { return m_Group; }
            set { m_Group = value; }
        }

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                m_IsOn = value;
                if (!value || m_Group == null)
                    return;
                foreach (Toggle other in m_Group.ActiveToggles())
                    if (!ReferenceEquals(other, this))
                        other.m_IsOn = false;
            }
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        /// <summary>The toggles of this group that are on, alive and active.</summary>
        public IEnumerable<Toggle> ActiveToggles()
        {
            List<Toggle> list = new List<Toggle>();
            foreach (MonoBehaviour mb in EngineHost.Behaviours())
            {
                if (mb is Toggle toggle && toggle.isOn && toggle.group == this && toggle.enabled
                    && toggle.gameObject.activeInHierarchy)
                    list.Add(toggle);
            }
            return list;
        }
    }
}
