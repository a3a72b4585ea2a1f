// Stand-in for UnityEngine.AudioSource: records what it was told to play; no sound here.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip _clip;
        [SerializeField] private float _volume = 1;

        public AudioClip clip { get => _clip; set => _clip = value; }
        public float volume { get => _volume; set => _volume = value; }
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }
}
