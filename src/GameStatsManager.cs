/*
 * Shares the AI attack animation speed through an instance set in Awake.
 */
using UnityEngine;

public class GameStatsManager : MonoBehaviour {

	public static GameStatsManager instance;
	public float AIAttackAnimationSpeed = 1;

	void Awake(){
		instance = this;
	}
}
