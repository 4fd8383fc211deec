// Stand-in for the Unity engine's UI (UnityEngine.UI) and events (UnityEngine.Events).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine.UI
{
    /// <summary>
    /// Holds UI state in plain fields; a new Text.text value is printed through SceneManager.Show,
    /// where Unity would only render it, and UnityEvents call listeners kept in lists, of which a
    /// copy keeps only the persistent ones.
    /// </summary>
    public class Text : Component
    {
        string value;

        public Color color;

        public string text
        {
            get => value;
            set
            {
                if (value != this.value)
                    SceneManager.Show(gameObject, value);
                this.value = value;
            }
        }
    }

    /// <summary>A tap is delivered as onClick.</summary>
    public class Button : Component
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    public class Image : Component
    {
        public Color color;
        public Sprite sprite;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        List<Delegate> persistent = new List<Delegate>(), runtime = new List<Delegate>();

        /// <summary>Stands in for a call wired in the scene file; a copy made by Instantiate keeps it.</summary>
        protected void AddPersistent(Delegate call) => persistent.Add(call);

        protected void AddRuntime(Delegate call) => runtime.Add(call);

        protected IEnumerable<T> Calls<T>() => persistent.Concat(runtime).Cast<T>().ToList();

        internal UnityEventBase CopyPersistent()
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.persistent = new List<Delegate>(persistent);
            copy.runtime = new List<Delegate>();
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => AddRuntime(call);

        public void AddPersistentListener(UnityAction call) => AddPersistent(call);

        public void Invoke()
        {
            foreach (UnityAction call in Calls<UnityAction>())
                call();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddPersistentListener(UnityAction<T0> call) => AddPersistent(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in Calls<UnityAction<T0>>())
                call(arg0);
        }
    }
}
