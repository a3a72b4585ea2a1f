using UnityEngine;

/// StateMachineBehaviour for events on the mushroom death animation
public class MushroomDeathStateBehaviour : StateMachineBehaviour {
  /// <summary>
  /// Destroys the whole target as soon as the death state is entered.
  /// </summary>
  public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
    Destroy(animator.gameObject);
  }
}
