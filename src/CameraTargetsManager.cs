/*
 * Switches between the normal and takedown cameras; each setter activates one and deactivates the
 * other, and Awake publishes the instance statically.
 */
using UnityEngine;

public class CameraTargetsManager : MonoBehaviour {

	public static CameraTargetsManager instance;
	public GameObject normalCamera;
	public GameObject takeDownCamera;

	void Awake(){
		instance = this;
	}

	public void SetStateTakeDown(){
		takeDownCamera.SetActive(true);
		normalCamera.SetActive(false);
	}

	public void SetStateNormal(){
		normalCamera.SetActive(true);
		takeDownCamera.SetActive(false);
	}
}
