using UnityEngine;

public class HitsAndBlocks : MonoBehaviour {

	public float stamina = 100;
	public AttackTypes recentAttackType;
	public float recentAttackDamage;

	/// <summary>
	/// Keeps the attack and its damage and spends its stamina cost.
	/// </summary>
	public void PlayerRecentAttack(AttackTypes attackType, float damage, float staminaCost){
		recentAttackType = attackType;
		recentAttackDamage = damage;
		stamina -= staminaCost;
	}
}
