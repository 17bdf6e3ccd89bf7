// Stand-in for UnityEngine.UI, UnityEngine.EventSystems and UnityEngine.Serialization: the UI
// components keep what the scripts set; the host delivers clicks through the handler interfaces.
using System;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour { }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        /// <summary>
        /// Unlike Unity's Slider, which clamps to its min and max and raises onValueChanged, this
        /// is a plain field.
        /// </summary>
        public float value;
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}
