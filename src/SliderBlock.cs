using UnityEngine;
using UnityEngine.UI;

namespace SolviraDevelopment.Parameters
{
    /// <summary>
    /// A setting's slider block: reads and sets the Slider on its object, and raises OnValueChanged
    /// whenever the slider's value changes, by code or by the user.
    /// </summary>
    public class SliderBlock : MonoBehaviour
    {
        [Tooltip("Raised with the new value when the slider's value changes.")]
        public UnityEventFloat OnValueChanged = new UnityEventFloat();

        private Slider _slider;

        private void Awake()
        {
            _slider = GetComponent<Slider>();
            _slider.onValueChanged.AddListener(value => OnValueChanged.Invoke(value));
        }

        public float GetMinValue()
        {
            return _slider.minValue;
        }

        public float GetMaxValue()
        {
            return _slider.maxValue;
        }

        public float GetValue()
        {
            return _slider.value;
        }

        /// <summary>
        /// The value is clamped to the slider's range.
        /// </summary>
        public void SetValue(float value)
        {
            _slider.value = Mathf.Clamp(value, GetMinValue(), GetMaxValue());
        }
    }
}
