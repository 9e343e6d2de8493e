// Stand-in for the engine's UI system (UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.Events) and the small namespaces the scripts name (UnityEngine.Rendering,
// UnityEngine.SceneManagement). Graphics keep their state; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // A call saved with the scene (target object and method name): Instantiate copies it and
    // points it at the clone, unlike listeners added at run time.
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
    }

    public class UnityEventBase
    {
        public List<PersistentCall> mPersistentCalls = new List<PersistentCall>();
        protected void InvokePersistent()
        {
            // Only public methods with no parameters are found here; Unity also saves persistent
            // calls that pass a fixed argument, which this lookup does not find.
            foreach (PersistentCall c in mPersistentCalls.ToArray())
                if (c.target) c.target.GetType().GetMethod(c.methodName, Type.EmptyTypes).Invoke(c.target, null);
        }
    }

    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction> mListeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { mListeners.Add(call); }
        public void RemoveListener(UnityAction call) { mListeners.Remove(call); }
        public void RemoveAllListeners() { mListeners.Clear(); }
        public void Invoke() { InvokePersistent(); foreach (UnityAction a in mListeners.ToArray()) a(); }
    }

    /// <summary>
    /// Unlike Unity's UnityEvent&lt;T0&gt;, which derives from UnityEventBase, this one keeps no
    /// persistent calls: Invoke runs only listeners added at run time, in the order they were
    /// added.
    /// </summary>
    public class UnityEvent<T0>
    {
        [NonSerialized] readonly List<UnityAction<T0>> mListeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { mListeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { mListeners.Remove(call); }
        public void RemoveAllListeners() { mListeners.Clear(); }
        public void Invoke(T0 arg) { foreach (UnityAction<T0> a in mListeners.ToArray()) a(arg); }
    }
}

namespace UnityEditor.Events
{
    // The editor's way of saving a listener with the scene.
    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEngine.Events.UnityEventBase ev, UnityEngine.Events.UnityAction call)
        {
            ev.mPersistentCalls.Add(new UnityEngine.Events.PersistentCall { target = (UnityEngine.Object)call.Target, methodName = call.Method.Name });
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine
{
    public partial class Renderer
    {
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
        public bool receiveShadows = true, useLightProbes = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) { Application.LoadLevel(name); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
    public class BaseEventData
    {
        /// <summary>
        /// The event system passed in is dropped here; Unity's BaseEventData keeps it and reads the
        /// current input module and the selected object through it.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }
    public interface ISelectHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler { void OnDeselect(BaseEventData eventData); }

    public class EventSystem : UIBehaviour { }
    public class StandaloneInputModule : UIBehaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        public int fontSize = 14;
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public int fillOrigin;
        [SerializeField] float m_FillAmount = 1f;
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite, pressedSprite, disabledSprite;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public SpriteState spriteState;
        /// <summary>
        /// When targetGraphic is not an Image, this falls back to an Image on the same object.
        /// Unity's getter returns targetGraphic as Image only, which gives null in that case.
        /// </summary>
        public Image image { get { return targetGraphic as Image ?? GetComponent<Image>(); } set { targetGraphic = value; } }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : Events.UnityEvent<bool> { }
        [SerializeField] bool m_IsOn;
        [NonSerialized] ToggleEvent m_OnValueChanged = new ToggleEvent();
        public ToggleEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public bool isOn
        {
            get { return m_IsOn; }
            set { if (m_IsOn == value) return; m_IsOn = value; m_OnValueChanged.Invoke(value); }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : Events.UnityEvent<float> { }
        public float minValue, maxValue = 1f;
        public bool wholeNumbers;
        [SerializeField] float m_Value;
        [NonSerialized] SliderEvent m_OnValueChanged = new SliderEvent();
        public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = Mathf.Round(v);
                if (v == m_Value) return;
                m_Value = v; m_OnValueChanged.Invoke(v);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : Events.UnityEvent<float> { }
        [SerializeField] float m_Value;
        public float size = 0.2f;
        public int numberOfSteps;
        [NonSerialized] ScrollEvent m_OnValueChanged = new ScrollEvent();
        public ScrollEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
                if (v == m_Value) return;
                m_Value = v; m_OnValueChanged.Invoke(v);
            }
        }
    }

    public class Shadow : UIBehaviour
    {
        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance = new Vector2(1f, -1f);
    }
    public class Outline : Shadow { }
}
