/*
 * Stages a scripted takedown between the player object and its FSM's target enemy. It uses Final
 * IK interactions, BipedIK and LimbIK weights, DOTween fades, and animator parameters.
 * StartInteraction guards against re-entry and launches startInteraction. That coroutine puts both
 * FSMs in TakeDown and starts the player's hand interactions. After 0.5 s it fires the animations
 * and enables leg, spine and look-at IK. After 0.9 s more it fades in the enemy's hand and spine
 * IK. It then hands off to cancelInteraction, which after 20 s fades every weight back to zero,
 * steps the player back, and returns both FSMs to chase and move-around states. Update slides the
 * player toward toMoveTo while movingForward is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RootMotion.FinalIK;
using DG.Tweening;

public class TakeDown : MonoBehaviour {

	/// <summary>
	/// The attacker. Every component this script drives is looked up on it or on its FSM's
	/// targetEnemy.
	/// </summary>
	public GameObject playerEffected;
	public InteractionObject body;
	public InteractionObject leftHand;
	public InteractionObject rightHand;
	public InteractionObject leftLeg;
	public InteractionObject rightLeg;
	public Transform bodyEnemy;
	public Transform leftHandEnemy;
	public Transform rightHandEnemy;
	public Transform leftLegEnemy;
	public Transform rightLegEnemy;
	public bool interrupt;
	private MoveTowardsTarget moveTarget;
	private InteractionSystem interactionSystem;
	private FSM playerFsm;
	private FSM enemyFsm;
	private FullBodyBipedIK fullBodyIK;
	public bool movingForward;
	/// <summary>
	/// Written to both animators' takedown type parameters, so it selects matching attack and
	/// defence animations.
	/// </summary>
	public int takeDownAnimatorID;
	public AnimationCurve aimWeight;
	public float moveForwardAmount = 1.5f;
	public Transform toMoveTo;
	public Vector3 positionBeforeMove;
	private Transform enemy;
	private float currentMoveAmount;

	void Awake () {
		// Initialises DOTween before any of the tweens below are created.
		DOTween.Init();

		moveTarget = playerEffected.GetComponent<MoveTowardsTarget>();
		interactionSystem = playerEffected.GetComponent<InteractionSystem>();
		playerFsm = playerEffected.GetComponent<FSM>();
		// The enemy FSM is captured once here. cancelInteraction re-reads targetEnemy only for the
		// final state change.
		enemy = playerFsm.targetEnemy;
		enemyFsm = playerFsm.targetEnemy.GetComponent<FSM>();
		fullBodyIK = playerEffected.GetComponent<FullBodyBipedIK>();
	}




	public void TakeDownOne () {
		StartInteraction();
	}

	void Update(){

		if(movingForward){
			// Interpolates 2 × deltaTime of the remaining gap each frame, easing toward toMoveTo,
			// while rotation snaps to it.
			playerEffected.transform.position = Vector3.Lerp(playerEffected.transform.position, toMoveTo.position, 2*Time.deltaTime);
			playerEffected.transform.rotation = toMoveTo.rotation;
		}
		
	}

	void OnGUI() {
		if(GUILayout.Button("Pick Up Ball")) {
			StartInteraction();
		}
	}
		

	void StartInteraction() {
		// StartCoroutine runs startInteraction up to its first yield immediately, so the TakeDown
		// state is already set and a second call returns here.
		if(playerFsm.currentState == FSMState.TakeDown) return;
		StartCoroutine(startInteraction());
		// Full-body IK is switched on for the whole takedown and switched off at the end of
		// cancelInteraction.
		fullBodyIK.solver.IKPositionWeight = 1;
	}

	IEnumerator startInteraction() {

		playerFsm.FSMUpdateState(FSMState.TakeDown);
		enemyFsm.FSMUpdateState(FSMState.TakeDown);

		positionBeforeMove = playerEffected.transform.position;
		movingForward = true;
		// With the player's FSM attacking, this lunges forward at 0.5 × 2 = 1 unit per second.
		moveTarget.UpdateInfoSpeedAndDistanceInfo(2, 0.5f);

		if(rightHand) interactionSystem.StartInteraction(FullBodyBipedEffector.RightHand, rightHand, interrupt);
		if(leftHand) interactionSystem.StartInteraction(FullBodyBipedEffector.LeftHand, leftHand, interrupt);

		// Gives the hand interactions half a second before the animations and leg and spine IK
		// begin.
		yield return new WaitForSeconds(0.5f);
			CameraTargetsManager.instance.SetStateTakeDown();
			//Animations
			enemyFsm.anim.SetTrigger("justTakeDownDefence");
			enemyFsm.anim.SetBool("isTakeDownDefending",true);
			enemyFsm.anim.SetInteger("takeDownDefenceTypeID",takeDownAnimatorID);
			playerFsm.anim.SetTrigger("justTakeDownAttack");
			playerFsm.anim.SetBool("isTakeDownAttacking",true);
			playerFsm.anim.SetInteger("takeDownAttackTypeID",takeDownAnimatorID);

			// Resumes the hand interactions, which may have paused at points set on their
			// interaction objects.
			if(rightHand) interactionSystem.ResumeInteraction(FullBodyBipedEffector.RightHand);
			if(leftHand) interactionSystem.ResumeInteraction(FullBodyBipedEffector.LeftHand);

			BipedIK ikBiped = playerFsm.GetComponent<BipedIK>();
			ikBiped.solvers.lookAt.IKPositionWeight = 1f;
			// Lowers the pelvis 0.45 and shifts it 0.18 along x. cancelInteraction tweens this
			// back to zero.
			ikBiped.solvers.pelvis.positionOffset = new Vector3(0.18f,-0.45f,0f);
			if(leftLeg){
				ikBiped.solvers.leftFoot.IKPositionWeight = 1;
				interactionSystem.StartInteraction(FullBodyBipedEffector.LeftFoot, leftLeg, interrupt);
			}

			if(rightLeg){
				ikBiped.solvers.rightFoot.IKPositionWeight = 1f;
				interactionSystem.StartInteraction(FullBodyBipedEffector.RightFoot, rightLeg, interrupt);
			}

			if(body){
				ikBiped.solvers.spine.target = body.transform;
				ikBiped.solvers.spine.IKPositionWeight = 0.1f;
			}

			BipedIK ikBipedEnemy = enemyFsm.GetComponent<BipedIK>();
			// Each setter-based tween fades its weight from 0 to 1 over 2 seconds.
			DOTween.To(ikBipedEnemy.solvers.lookAt.SetIKPositionWeight, 0, 1, 2);


			if(leftLegEnemy){
				ikBipedEnemy.solvers.leftFoot.target = leftLegEnemy;
				DOTween.To(ikBipedEnemy.solvers.leftFoot.SetIKPositionWeight, 0, 1, 2);
			}

			if(rightLegEnemy){
				ikBipedEnemy.solvers.rightFoot.target = rightLegEnemy;
				DOTween.To(ikBipedEnemy.solvers.rightFoot.SetIKPositionWeight, 0, 1, 2);
			}
			// The enemy's hands and spine follow 0.9 s later, so they blend in after its feet and
			// look-at.
			yield return new WaitForSeconds(0.9f);
			//Hands
			if(rightHandEnemy){
				LimbIK limbRightHand = rightHandEnemy.GetComponent<LimbIK>();
				DOTween.To(limbRightHand.solver.SetIKPositionWeight, 0, 1, 2);
				// Rotation is only raised to 0.8, leaving some of the animated hand rotation.
				DOTween.To(limbRightHand.solver.SetIKRotationWeight, 0, 0.8f, 2);
			}
			if(leftHandEnemy){
				LimbIK limbLeftHand = leftHandEnemy.GetComponent<LimbIK>();

				DOTween.To(limbLeftHand.solver.SetIKPositionWeight, 0, 1, 2);
				DOTween.To(limbLeftHand.solver.SetIKRotationWeight, 0, 0.8f, 2);
			}

			if(bodyEnemy){
				ikBipedEnemy.solvers.spine.target = bodyEnemy;
				DOTween.To(ikBipedEnemy.solvers.spine.SetIKPositionWeight, 0, 1, 2);
			}
			// Started about 1.4 s into the takedown, so the hold lasts roughly 20 s more before
			// the unwind begins.
			StartCoroutine(cancelInteraction());


	}

	/// <summary>
	/// Raises a limb's position weight in 0.1 steps, one step every 0.1 s. It returns once t
	/// reaches 1.
	/// </summary>
	IEnumerator IncreaseWeight(IKSolverLimb limb){

		float t = 0;
		while (t < 1) {
			limb.IKPositionWeight = t;

			yield return new WaitForSeconds(0.1f);
			t += 0.1f;
		}
	}

	IEnumerator cancelInteraction(){
		yield return new WaitForSeconds(20);
		BipedIK playerBipedIK = playerFsm.GetComponent<BipedIK>();

		// Unlike the enemy fades below, the player's weights use getter and setter tweens, which
		// start from the current value and take 1 second.
		DOTween.To(()=> playerBipedIK.solvers.lookAt.IKPositionWeight, x=> playerBipedIK.solvers.lookAt.IKPositionWeight = x, 0, 1);
		if(leftLeg) {
			DOTween.To(()=> playerBipedIK.solvers.leftFoot.IKPositionWeight, x=> playerBipedIK.solvers.leftFoot.IKPositionWeight = x, 0, 1);
			interactionSystem.ResumeInteraction(FullBodyBipedEffector.LeftFoot);
		}

		if(rightLeg) {
			DOTween.To(()=> playerBipedIK.solvers.rightFoot.IKPositionWeight, x=> playerBipedIK.solvers.rightFoot.IKPositionWeight = x, 0, 1);
			interactionSystem.ResumeInteraction(FullBodyBipedEffector.RightFoot);
		}

		if(body) {
			playerBipedIK.solvers.spine.target = body.transform;
			DOTween.To(()=> playerBipedIK.solvers.spine.IKPositionWeight, x=> playerBipedIK.solvers.spine.IKPositionWeight = x, 0, 1);
		}

		DOTween.To(()=> playerBipedIK.solvers.pelvis.positionOffset, x=> playerBipedIK.solvers.pelvis.positionOffset = x, Vector3.zero, 1);
		
		BipedIK enemyBipedIK = enemyFsm.GetComponent<BipedIK>();

		// These tweens fade the enemy weights from where they are to zero.
		DOTween.To(enemyBipedIK.solvers.lookAt.SetIKPositionWeight, enemyBipedIK.solvers.lookAt.IKPositionWeight, 0, 0.3f);
		if(leftLegEnemy) {
			enemyBipedIK.solvers.leftFoot.target = leftLegEnemy;
			DOTween.To(enemyBipedIK.solvers.leftFoot.SetIKPositionWeight, enemyBipedIK.solvers.leftFoot.IKPositionWeight, 0, 0.4f);
		}

		if(rightLegEnemy) {
			enemyBipedIK.solvers.rightFoot.target = rightLegEnemy;
			DOTween.To(enemyBipedIK.solvers.rightFoot.SetIKPositionWeight, enemyBipedIK.solvers.rightFoot.IKPositionWeight, 0, 0.4f);
		}

		//Hands
		if(rightHandEnemy){
			LimbIK limbRightHand = rightHandEnemy.GetComponent<LimbIK>();
			DOTween.To(limbRightHand.solver.SetIKPositionWeight, limbRightHand.solver.IKPositionWeight, 0, 0.3f);
			DOTween.To(limbRightHand.solver.SetIKRotationWeight, limbRightHand.solver.IKRotationWeight, 0, 0.3f);
		}
		if(leftHandEnemy){
			LimbIK limbLeftHand = leftHandEnemy.GetComponent<LimbIK>();
			DOTween.To(limbLeftHand.solver.SetIKPositionWeight, limbLeftHand.solver.IKPositionWeight, 0, 0.3f);
			DOTween.To(limbLeftHand.solver.SetIKRotationWeight, limbLeftHand.solver.IKRotationWeight, 0, 0.3f);
		}
		if(bodyEnemy) {
			enemyBipedIK.solvers.spine.target = bodyEnemy;
			DOTween.To(enemyBipedIK.solvers.spine.SetIKPositionWeight, enemyBipedIK.solvers.spine.IKPositionWeight, 0, 0.2f);
		}
		// A short pause lets the 0.2 to 0.4 s enemy fades get under way before the animator flags
		// are cleared.
		yield return new WaitForSeconds(0.1f);
		enemyFsm.anim.SetBool("isTakeDownDefending",false);
		playerFsm.anim.SetBool("isTakeDownAttacking",false);
		CameraTargetsManager.instance.SetStateNormal();
		movingForward = false;
		
		// Steps the player 1.1 units back along world x over 0.9 s, relative to where the forward
		// slide stopped.
		playerEffected.transform.DOMoveX(-1.10f, 0.9f).SetRelative();
		yield return new WaitForSeconds(1f);
		// Runs after the step-back finishes, handing both characters back to their normal FSM
		// states.
		playerFsm.FSMUpdateState(FSMState.ChasePlayer);
		playerFsm.targetEnemy.GetComponent<FSM>().FSMUpdateState(FSMState.MoveAround);
		fullBodyIK.solver.IKPositionWeight = 0; 

	}

	void CancelInteraction() {
	}

	/// <summary>
	/// Clears movingForward after 0.3 s to end the slide in Update.
	/// </summary>
	IEnumerator StopMoving(){
		yield return new WaitForSeconds(0.3f);
		movingForward = false;
	}
}
