/*
 * Checks both ways into the takedown: the button, followed through the hold to its release, and a
 * direct TakeDownOne call. The constructor runs one frame so that Awake has set up the components
 * and the FSMs' animators before either test reads them.
 */
using RootMotion.FinalIK;
using UnityEngine;
using Xunit;

public class TakedownTests {
	readonly Scene scene = new Scene();
	readonly FSM player, enemy;

	public TakedownTests() {
		Scene.Run(Scene.FrameTime);
		player = scene.player.GetComponent<FSM>();
		enemy = scene.enemy.GetComponent<FSM>();
	}

	[Fact]
	public void ButtonRunsTheTakedownAndReleasesIt() {
		BipedIK enemyIK = scene.enemy.GetComponent<BipedIK>();
		Engine.Click("Pick Up Ball");
		Scene.Run(Scene.FrameTime);
		Assert.Equal((FSMState.TakeDown, FSMState.TakeDown), (player.currentState, enemy.currentState));
		Assert.Equal(scene.takeDown.rightHand, scene.player.GetComponent<InteractionSystem>().interactions[FullBodyBipedEffector.RightHand]);
		// Clicks again mid-takedown; the next frame's OnGUI consumes this one-shot label.
		Engine.Click("Pick Up Ball");

		Scene.Run(0.5f);
		Assert.True(scene.takeDownCamera.activeSelf);
		Assert.False(scene.normalCamera.activeSelf);
		Assert.Equal(3, player.anim.GetInteger("takeDownAttackTypeID"));
		Assert.True(enemy.anim.GetBool("isTakeDownDefending"));
		Assert.Equal(1, scene.player.GetComponent<BipedIK>().solvers.lookAt.IKPositionWeight);
		Scene.Run(1);
		// At 1.5625 s from the click, the enemy's look-at weight is expected to be near 0.5, to
		// one decimal.
		Assert.Equal(0.5f, enemyIK.solvers.lookAt.IKPositionWeight, 1);

		Scene.Run(20);
		// Taken at 21.5625 s, as the hold ends; the last assert expects the release to move the
		// player 1.1 lower in x within 2 s.
		float x = scene.player.transform.position.x;
		Assert.Equal(0.8f, enemyIK.solvers.lookAt.IKPositionWeight, 1);
		Scene.Run(2);
		Assert.Equal((FSMState.ChasePlayer, FSMState.MoveAround), (player.currentState, enemy.currentState));
		Assert.True(scene.normalCamera.activeSelf);
		Assert.False(player.anim.GetBool("isTakeDownAttacking"));
		Assert.Equal(0, enemyIK.solvers.lookAt.IKPositionWeight);
		Assert.Equal(0, scene.player.GetComponent<FullBodyBipedIK>().solver.IKPositionWeight);
		Assert.Equal(x - 1.1f, scene.player.transform.position.x, 4);
	}

	[Fact]
	public void TakeDownOneStartsTheTakedown() {
		scene.takeDown.TakeDownOne();
		Assert.Equal((FSMState.TakeDown, FSMState.TakeDown), (player.currentState, enemy.currentState));
		Assert.Equal(1, scene.player.GetComponent<FullBodyBipedIK>().solver.IKPositionWeight);
	}
}
