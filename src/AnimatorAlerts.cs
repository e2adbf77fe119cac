/*
 * Forwards attack data from an Animator state to sibling components. On entry to an attacking
 * state it passes the attack type, damage and stamina cost to HitsAndBlocks and sets
 * MoveTowardsTarget's lunge. On exit it clears the currentlyAttacking flag, reports NONE with zero
 * stamina, and zeroes the lunge.
 */
using UnityEngine;

public class AnimatorAlerts : StateMachineBehaviour {
	public AttackTypes attackType;
	[SerializeField]private float damage = 10f;
	[SerializeField]private float staminaCost = 10f;
	[SerializeField]private float speedToMove = 2;
	[SerializeField]private float distanceToMove = 0.4f;

	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		
		// Both hooks act only while the animator flag is set, so a state entered without an attack
		// request changes nothing.
		if(animator.GetBool("currentlyAttacking")){
			if(animator.transform.GetComponent<HitsAndBlocks>()){
				animator.transform.GetComponent<HitsAndBlocks>().PlayerRecentAttack(attackType, damage, staminaCost);
			}
			if(distanceToMove>0){
				if(animator.transform.GetComponent<MoveTowardsTarget>()){
					animator.transform.GetComponent<MoveTowardsTarget>().UpdateInfoSpeedAndDistanceInfo(speedToMove, distanceToMove);
				}
			}

		}

	}

	override public void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(animator.GetBool("currentlyAttacking")){
			animator.SetBool("currentlyAttacking", false);
			if(animator.transform.GetComponent<HitsAndBlocks>()){
				animator.transform.GetComponent<HitsAndBlocks>().PlayerRecentAttack(AttackTypes.NONE, damage, 0);
			}
			// A zero distanceToMove means this state never started a lunge, so there is nothing to
			// reset.
			if(distanceToMove>0){
				if(animator.transform.GetComponent<MoveTowardsTarget>()){
					animator.transform.GetComponent<MoveTowardsTarget>().ResetUpdateInfoSpeedAndDistanceInfo();
				}
			}
		}
	}
}
