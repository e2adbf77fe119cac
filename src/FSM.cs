using UnityEngine;

public class FSM : MonoBehaviour {

	public Animator anim;
	public Transform targetEnemy;
	public FSMState currentState;

	/// <summary>
	/// The Animator's "currentlyAttacking" flag, the one that AnimatorAlerts reads and clears.
	/// </summary>
	public bool currentlyAttacking {
		get { return anim.GetBool("currentlyAttacking"); }
	}

	void Awake(){
		anim = GetComponent<Animator>();
	}

	public void FSMUpdateState(FSMState newState){
		currentState = newState;
	}
}
