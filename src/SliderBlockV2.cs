namespace SolviraDevelopment.Parameters
{
    /// <summary>
    /// The slider block the settings panels hold; setting RawValue raises OnValueChanged when the
    /// value changes.
    /// </summary>
    public class SliderBlockV2 : SliderBlock
    {
        public float RawValue
        {
            get { return GetValue(); }
            set { SetValue(value); }
        }

        public float Value => GetValue();
    }
}
