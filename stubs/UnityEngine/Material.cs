// Stand-in for UnityEngine.Material: colour, texture scale and named float values.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Fields hold colour, texture scale and named floats; unset floats read 0.
    /// </summary>
    public class Material : Object
    {
        private Dictionary<string, float> _floats = new Dictionary<string, float>();

        public Color color { get; set; } = Color.white;
        public Vector2 mainTextureScale { get; set; } = new Vector2(1, 1);

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTextureScale = source.mainTextureScale;
            _floats = new Dictionary<string, float>(source._floats);
        }

        public void SetFloat(string name, float value) => _floats[name] = value;

        public float GetFloat(string name) => _floats.TryGetValue(name, out float value) ? value : 0;
    }
}
