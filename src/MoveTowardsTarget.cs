/*
 * Pushes the object forward during an attack. Other code sets or zeroes a speed and distance, and
 * Update applies them only while the FSM reports an attack in progress.
 */
using UnityEngine;

public class MoveTowardsTarget : MonoBehaviour {

	[SerializeField]private float distanceToMoveTowardsTarget;
	[SerializeField]private float speedToReachTarget = 5;
	private FSM playerFsm;

	void Awake(){
		playerFsm = GetComponent<FSM>();
	}

	public void UpdateInfoSpeedAndDistanceInfo(float newSpeedToReachTarget, float newDistanceToMoveTowardsTarget){
		speedToReachTarget = newSpeedToReachTarget;
		distanceToMoveTowardsTarget = newDistanceToMoveTowardsTarget;
	}

	public void ResetUpdateInfoSpeedAndDistanceInfo(){
		speedToReachTarget = 0;
		distanceToMoveTowardsTarget = 0;
	}

	void Update () {
		
		// Zeroing the distance through the reset stops the drift even if the FSM still reports an
		// attack.
		if (playerFsm.currentlyAttacking && distanceToMoveTowardsTarget > 0) {
			Vector3 targetPosition = transform.position + transform.forward*distanceToMoveTowardsTarget;
			// The target is always the distance ahead of the current position, so this moves at
			// distance × speed units per second rather than stopping. For example, 0.4 × 2 gives
			// 0.8 units per second.
			transform.position = Vector3.Lerp (transform.position, targetPosition, speedToReachTarget * Time.deltaTime);
		}

	}
}
