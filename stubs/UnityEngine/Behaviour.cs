// Stand-in for UnityEngine.Behaviour: a component that can be enabled, with the engine's lifecycle flags.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        [SerializeField]
        bool m_Enabled = true;
        internal bool awoken, started, onEnableCalled;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                if (value)
                    Engine.Activate(this);
                else
                    Engine.Deactivate(this);
            }
        }

        public bool isActiveAndEnabled => onEnableCalled && !destroyed;
    }
}
