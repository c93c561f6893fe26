// Plain stand-in for the Unity engine: sound, sprites and the UI, which keep their state for the host to show.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    // No sound device: plays are only counted and flagged.
    public class AudioSource : Behaviour
    {
        internal int plays;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            plays++;
            // isPlaying stays true until Stop, unlike Unity, where it turns false once a
            // non-looping clip ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            plays++;
        }
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        /// <summary>
        /// Only stores the value; no state machine runs, unlike Unity's Animator.
        /// </summary>
        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public bool flipX;
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor = 1;
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    public struct LayerMask
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        // Persistent listeners are the ones a scene sets up; runtime ones come from AddListener.
        internal List<System.Delegate> persistent = new List<System.Delegate>();
        internal List<System.Delegate> runtime = new List<System.Delegate>();

        internal UnityEventBase CopyPersistent()
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.persistent = new List<System.Delegate>(persistent);
            copy.runtime = new List<System.Delegate>();
            return copy;
        }

        internal System.Delegate[] Listeners => persistent.Concat(runtime).ToArray();
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            runtime.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in Listeners)
            {
                call();
            }
        }
    }

    /// <summary>
    /// There is no AddListener here, unlike Unity's UnityEvent&lt;T0&gt;, so code can't add
    /// listeners to it at runtime.
    /// </summary>
    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in Listeners)
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float value;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        internal static bool pointerOverUI;

        public static EventSystem current { get; private set; }

        void Awake()
        {
            current = this;
        }

        // True for the mouse (pointer -1) on a frame where the host clicks a UI button; the host's
        // touches never land on UI.
        public bool IsPointerOverGameObject(int pointerId = -1)
        {
            return pointerId == -1 && pointerOverUI;
        }
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
        public float alpha = 1;
    }

    public class TMP_InputField : MonoBehaviour
    {
        public class SubmitEvent : UnityEvent<string>
        {
        }

        bool focused;
        bool selectAll;

        public string text = "";
        public SubmitEvent onSubmit = new SubmitEvent();

        public void Select()
        {
            focused = true;
        }

        public void ActivateInputField()
        {
            focused = true;
            selectAll = true;
        }

        // While active, typed text replaces the selected text, and Return submits and ends it.
        void Update()
        {
            if (!focused)
            {
                return;
            }
            if (Input.typed.Length > 0)
            {
                text = selectAll ? Input.typed : text + Input.typed;
                selectAll = false;
            }
            if (Input.GetKeyDown(KeyCode.Return))
            {
                focused = false;
                onSubmit.Invoke(text);
            }
        }
    }
}
