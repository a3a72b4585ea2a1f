using UnityEngine;
using UnityEngine.UI;

namespace SolviraDevelopment.Parameters
{
    /// <summary>
    /// A setting's slider block: reads and sets its Slider and raises OnValueChanged whenever the
    /// slider's value changes, by code or by the user.
    /// </summary>
    public class SliderBlock : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("The slider of the block (the Slider on this object when unset).")]
        private Slider _slider;

        public UnityEventFloat OnValueChanged = new UnityEventFloat();

        private bool _bound = false;

        /// <summary>
        /// Finds the slider and forwards its changes once, in Awake or at first use if that comes
        /// earlier.
        /// </summary>
        private Slider BoundSlider
        {
            get
            {
                if (!_bound)
                {
                    _bound = true;
                    if (_slider == null) _slider = GetComponent<Slider>();
                    _slider.onValueChanged.AddListener(value => OnValueChanged.Invoke(value));
                }
                return _slider;
            }
        }

        private void Awake()
        {
            _ = BoundSlider;
        }

        public float GetMinValue()
        {
            return BoundSlider.minValue;
        }

        public float GetMaxValue()
        {
            return BoundSlider.maxValue;
        }

        public float GetValue()
        {
            return BoundSlider.value;
        }

        public void SetValue(float value)
        {
            BoundSlider.value = Mathf.Clamp(value, GetMinValue(), GetMaxValue());
        }
    }
}
