// Stand-in of Unity's UI (UnityEngine.UI, UnityEngine.Events): controls whose changes fire their
// events, as a player's click does; the host clicks a Button by invoking its onClick.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        List<UnityAction> Listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            Listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            Listeners.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction Call in Listeners.ToArray())
            {
                Call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> Listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            Listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            Listeners.Clear();
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> Call in Listeners.ToArray())
            {
                Call(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    /// <summary>
    /// This Image has no members and derives straight from MonoBehaviour, unlike Unity's Image,
    /// which is a Graphic with sprite, colour and fill settings.
    /// </summary>
    public class Image : MonoBehaviour
    {
    }

    /// <summary>
    /// Holds only image, whereas Unity's Selectable also carries interactable state, navigation and
    /// colour transitions.
    /// </summary>
    public class Selectable : MonoBehaviour
    {
        public Image image;
    }

    public class Button : Selectable
    {
        /// <summary>
        /// Nothing in this stub raises onClick by itself, whereas Unity's Button raises it from
        /// pointer clicks and submit events while active and interactable.
        /// </summary>
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        bool IsOn;

        public bool isOn
        {
            get { return IsOn; }
            // As in Unity, setting the same value fires nothing; unlike Unity's Toggle, there is
            // no toggle group and no checkmark graphic to update.
            set
            {
                if (value != IsOn)
                {
                    IsOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
