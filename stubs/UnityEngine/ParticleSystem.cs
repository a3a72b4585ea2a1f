// Stand-in for UnityEngine.ParticleSystem: play state and the main module's duration.
namespace UnityEngine
{
    /// <summary>
    /// Play sets isPlaying for good; in Unity a finished system stops playing.
    /// </summary>
    public class ParticleSystem : Component
    {
        [SerializeField] private float _duration = 1;

        public bool isPlaying { get; private set; }
        public MainModule main => new MainModule(this);

        public void Play() => isPlaying = true;

        public struct MainModule
        {
            private readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system)
            {
                _system = system;
            }

            public float duration { get => _system._duration; set => _system._duration = value; }
        }
    }
}
