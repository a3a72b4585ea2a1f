/*
 * Runs one target's lifetime: it appears, and after TimeToDisappear seconds it times out unless a
 * mallet hits it first. A hit disables the collider and is ignored while the collider is off, so
 * each target scores at most once. A hit is scored as good or bad on the shared VariablesUpdater
 * by comparing the mallet's hand with the required hand, then plays a sound, particles and a star
 * and rumbles the mallet. A timeout counts a miss and disables the collider half a second later,
 * so a hit inside that window is still scored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class MushroomBehaviour : MonoBehaviour {
  [SerializeField]
  [Tooltip("The list of songs where a song will be drawn to be played when there is a good hit.")]
  List<AudioClip> _soundsOnGoodHit = new List<AudioClip>();
  [SerializeField]
  [Tooltip("The list of songs where a song will be drawn to be played when there is a bad hit.")]
  List<AudioClip> _soundsOnBadHit = new List<AudioClip>();
  [SerializeField]
  [Tooltip("Which hand should touch the object")]
  HitMethod _hitMethod = HitMethod.AnyHand;
  [SerializeField]
  [Tooltip("The animator associated to the object.")]
  Animator _animator;
  [SerializeField]
  [Tooltip("The collider associated to the object.")]
  Collider _collider;
  [SerializeField]
  [Tooltip("The particle system played on hit.")]
  GameObject _particleSystem;
  [SerializeField]
  [Tooltip("The audio source component associated to the object.")]
  AudioSource _audioSource;
  [System.NonSerialized]
  public float TimeToDisappear = 5;

  public System.Action OnDisappear;

  Coroutine _disappearCoroutine;

  VariablesUpdater _variables;

  [SerializeField]
  [Tooltip("Good star prefab on hit.")]
  GameObject _goodStarPrefab;
  [SerializeField]
  [Tooltip("Bad star prefab on hit.")]
  GameObject _badStarPrefab;
  const float _starHeight = 0.25f;

  float _appearTime;
  public float AppearTime{get => _appearTime;}

  private static float _delayBeforeRemovingCollider = 0.5f;
  // Use this for initialization

  void Start() {
    _appearTime = Time.timeSinceLevelLoad;
    _disappearCoroutine = StartCoroutine(DelayDisappear());
    // The scene needs an object tagged VariablesUpdater that carries a VariablesUpdater component.
    _variables = GameObject.FindGameObjectWithTag("VariablesUpdater").GetComponent<VariablesUpdater>();
  }

  // Update is called once per frame
  void Update() {

  }

  private IEnumerator DelayDisappear() {
    yield return new WaitForSeconds(TimeToDisappear);
    Disappear();
  }

  private bool IsAGoodHit(Mallet mallet) {
    // NoHand, and any other unlisted method, never gives a good hit.
    return _hitMethod switch {
      HitMethod.LeftHand => mallet.IsLeft,
      HitMethod.RightHand => !mallet.IsLeft,
      HitMethod.AnyHand => true,
      _ => false
    };
  }

  // Called when a collider is marking it
  public void Hit(Collider collider) {
    if (!_collider.enabled){
        return;
    }
    _collider.enabled = false;
    StopCoroutine(_disappearCoroutine);
    _animator.SetTrigger("Hit");

    // A Mallet must sit on the same object as the collider. From Mallet's sweep this is the
    // mallet's MeshCollider; from a trigger it is the MalletEnd collider.
    bool good = IsAGoodHit(collider.GetComponent<Mallet>());
    if (good) {
      PlayGoodHitSound();
      switch (_hitMethod){
        case HitMethod.LeftHand:
          _variables.HitNumberLeft++;
          _variables.HitNumberAll++;
          break;
        case HitMethod.RightHand:
          _variables.HitNumberRight++;
          _variables.HitNumberAll++;
          break;
        case HitMethod.AnyHand:
          _variables.HitNumberAll++;
          break;
      }
      Debug.Log($"{_variables.ResultLeft.HitNumber} {_variables.ResultRight.HitNumber} {_variables.ResultAll.HitNumber}");
      float reactionTime = Time.timeSinceLevelLoad - AppearTime;
      // Running mean of reaction times. HitNumberAll was incremented just above, so it is at least
      // 1. Example: a mean of 0.8 over 2 hits plus a new 1.1 gives (2·0.8+1.1)/3 = 0.9.
      _variables.ReactionTime = ((_variables.HitNumberAll-1) * _variables.ReactionTime + reactionTime) / _variables.HitNumberAll;
      collider.GetComponent<Mallet>().Rumble();
    } else {
      PlayBadHitSound();
      switch (_hitMethod){
        case HitMethod.LeftHand:
          _variables.ErrorNumberLeft++;
          _variables.ErrorNumberAll++;
          break;
        case HitMethod.RightHand:
          _variables.ErrorNumberRight++;
          _variables.ErrorNumberAll++;
          break;
        case HitMethod.AnyHand:
          _variables.ErrorNumberAll++;
          break;
        // Hitting a NoHand target always counts as an error, while a NoHand target that times out
        // counts nothing in Disappear.
        case HitMethod.NoHand:
          _variables.ErrorNumberAll++;
          break;
      }
      collider.GetComponent<Mallet>().Rumble(3);
    }

    /// Particle system generation
    GameObject ps = Instantiate(_particleSystem, null);
    ps.transform.position = transform.position;
    ps.transform.localScale = transform.localScale;
    ps.GetComponent<ParticleSystem>().Play();
    ps.transform.SetParent(null, true);
    // The copy is destroyed after the prefab's main duration.
    Destroy(ps, _particleSystem.GetComponent<ParticleSystem>().main.duration);

    // The star floats 0.25 above the target and faces away from the vertical axis through the
    // world origin, tilted downward. Example: a target at (1, 0.8, 0) places the star at (1, 1.05,
    // 0) facing (1, -0.25, 0).
    Instantiate(
      good ? _goodStarPrefab : _badStarPrefab,
      new Vector3(transform.position.x, transform.position.y + _starHeight, transform.position.z),
      Quaternion.LookRotation(transform.position - new Vector3(0f, transform.position.y + _starHeight, 0f)));
  }

  private void PlayGoodHitSound() {
    PlayRandomSound(_soundsOnGoodHit);
  }

  private void PlayBadHitSound() {
    PlayRandomSound(_soundsOnBadHit);
  }

  private void PlayRandomSound(List<AudioClip> clips) {
    if (clips.Count == 0) {
      Debug.Log("[MushroomBehaviour::PlayRandomSound] No sound to play.");
      return;
    }
    // Random.Range with int bounds excludes the upper bound, so every clip index can be drawn.
    _audioSource.clip = clips[Random.Range(0, clips.Count)];
    _audioSource.volume = 1.0f;
    _audioSource.Play();
  }

  // Called when the mushroom disappear by itself
  public void Disappear() {
    _animator.SetTrigger("Unpop");
    StartCoroutine(RemoveColliderAfterUnpop());
    switch (_hitMethod){
      case HitMethod.LeftHand:
        _variables.MissedNumberLeft++;
        _variables.MissedNumberAll++;
        break;
      case HitMethod.RightHand:
        _variables.MissedNumberRight++;
        _variables.MissedNumberAll++;
        break;
      case HitMethod.AnyHand:
        _variables.MissedNumberAll++;
        break;
    }
  }

  private IEnumerator RemoveColliderAfterUnpop() {
    yield return new WaitForSeconds(_delayBeforeRemovingCollider);
    _collider.enabled = false;
  }

  private void OnTriggerEnter(Collider other) {
    if (other.CompareTag("MalletEnd")) {
      Hit(other);
    }
  }

  void OnTriggerStay(Collider other) {
    // While contact continues Hit keeps being called, and it returns at once after the first hit
    // because the collider is off.
    OnTriggerEnter(other);
  }

  void OnDestroy() {
    if (OnDisappear != null) {
      // Runs whenever the object is destroyed, whether it ended by a hit or by a timeout.
      OnDisappear();
    }
  }
}
