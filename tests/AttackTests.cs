/*
 * Checks the attack state's effects on a fresh scene per test: the recorded attack, damage and
 * stamina, the lunge in z, and that nothing happens when the Animator's currentlyAttacking flag is
 * off. Parallel tests are disabled for the assembly because Engine and Time are static and every
 * Scene clears them.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AttackTests {
	readonly Scene scene = new Scene();
	readonly HitsAndBlocks hits;

	public AttackTests() {
		Scene.Run(Scene.FrameTime);
		hits = scene.player.GetComponent<HitsAndBlocks>();
	}

	[Fact]
	public void AttackStateReportsTheAttackAndItsEnd() {
		scene.playerAnimator.SetBool("currentlyAttacking", true);
		scene.attackState.OnStateEnter(scene.playerAnimator, new AnimatorStateInfo(), 0);
		// Stamina starts at 100, so 90 means a cost of 10 was spent once.
		Assert.Equal((AttackTypes.THRUST_HIGH, 10f, 90f), (hits.recentAttackType, hits.recentAttackDamage, hits.stamina));

		scene.attackState.OnStateExit(scene.playerAnimator, new AnimatorStateInfo(), 0);
		Assert.False(scene.playerAnimator.GetBool("currentlyAttacking"));
		Assert.Equal((AttackTypes.NONE, 90f), (hits.recentAttackType, hits.stamina));
	}

	[Fact]
	public void LungeMovesAlongForwardUntilTheStateIsLeft() {
		scene.playerAnimator.SetBool("currentlyAttacking", true);
		scene.attackState.OnStateEnter(scene.playerAnimator, new AnimatorStateInfo(), 0);
		Scene.Run(2 * Scene.FrameTime);
		// After two frames the expected z is 2 × 2 × 0.0625 × 0.4 = 0.1, checked to four decimals.
		Assert.Equal(2 * 2 * Scene.FrameTime * 0.4f, scene.player.transform.position.z, 4);

		scene.attackState.OnStateExit(scene.playerAnimator, new AnimatorStateInfo(), 0);
		float z = scene.player.transform.position.z;
		Scene.Run(0.5f);
		Assert.Equal(z, scene.player.transform.position.z);
	}

	[Fact]
	public void AttackStateWithoutTheFlagReportsAndMovesNothing() {
		scene.attackState.OnStateEnter(scene.playerAnimator, new AnimatorStateInfo(), 0);
		Scene.Run(0.5f);
		Assert.Equal((AttackTypes.NONE, 100f, 0f), (hits.recentAttackType, hits.stamina, scene.player.transform.position.z));
	}
}
