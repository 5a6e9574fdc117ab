// Stand-in for Unity's UI package, not the package: only the UnityEngine.UI members that src/ and
// the example call, holding their values with no drawing and no input of their own.
using System;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Outline : MonoBehaviour
    {
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color32 color = new Color32(255, 255, 255, 255);
        public float fillAmount = 1;
    }

    public class Slider : MonoBehaviour
    {
        public float minValue;
        public float maxValue = 1;
        public bool wholeNumbers;
        private float current;

        // As in Unity, a value is kept in the range and, with whole numbers, rounded.
        public float value
        {
            get { return current; }
            set
            {
                current = Math.Clamp(value, minValue, maxValue);
                if (wholeNumbers)
                    current = MathF.Round(current);
            }
        }
    }
}
