/*
 * Animator state hook that marks the player character as blocking whenever the state is entered.
 */
using UnityEngine;

public class PlayerBlockAnim : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Debug.Log("Hunter is blocking");
        PlayerCharacter.Singleton.currentCondition = HunterStates.blocking;
    }
}
