// Stand-in for Unity UI (UnityEngine.UI) and its event system: the components keep their state.
// A Slider clamps its value to 0..1; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }

    public class PointerEventData
    {
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = string.Empty;
        public string text { get { return m_Text; } set { m_Text = value; } }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public void SetNativeSize() { }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
    }

    public class Button : Selectable
    {
    }

    public class Toggle : Selectable
    {
        [SerializeField] bool m_IsOn;
        /// <summary>
        /// Setting isOn fires no onValueChanged here, unlike Unity.
        /// </summary>
        public bool isOn { get { return m_IsOn; } set { m_IsOn = value; } }
    }

    public class Slider : Selectable
    {
        [SerializeField] float m_Value;

        public float value
        {
            get { return m_Value; }
            // Clamps to a fixed 0..1 and fires no onValueChanged; Unity clamps to
            // minValue..maxValue and notifies listeners.
            set { m_Value = value < 0 ? 0 : value > 1 ? 1 : value; }
        }
    }

    public class InputField : Selectable
    {
        [SerializeField] string m_Text = string.Empty;
        public string text { get { return m_Text; } set { m_Text = value; } }
    }

    public class GridLayoutGroup : UIBehaviour
    {
    }
}
