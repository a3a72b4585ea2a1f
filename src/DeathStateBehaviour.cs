/*
 * Destroys the animator's game object when the attached animator state is entered.
 */
using UnityEngine;

public class DeathStateBehaviour : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Destroy(animator.gameObject);
    }
}
