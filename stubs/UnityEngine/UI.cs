// Stand-in for Unity's UI (UnityEngine.UI): Text, Image, Button and Slider keep their values.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// Minimum fixed at zero; Unity's Slider has a settable minValue.
        /// </summary>
        const float min = 0;
        float max = 1;
        float current;

        public float maxValue { get { return max; } set { max = value; this.value = current; } }

        public float value
        {
            get { return current; }
            set { current = value < min ? min : (value > max ? max : value); }
        }
    }
}
