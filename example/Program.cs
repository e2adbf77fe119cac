/*
 * Builds one Scene and drives it through three jobs in order, without resetting it: the attack
 * state's enter and exit, the AI fighter's strikes and walks, and the takedown, started once by
 * its button and once by TakeDownOne. Scene.Run steps time in 0.0625 s frames between calls, so
 * each printed line depends on how many frames ran before it. All helpers read the one static
 * scene, and the one-argument Takedown prints a snapshot of the FSMs, camera, takedown parameters
 * and IK weights.
 */
using System;
using System.Linq;
using UnityEngine;
using RootMotion.FinalIK;

/// <summary>
/// Plays Unity's part: runs the frames and does what the scene's missing callers would do, printing
/// each job's result from the objects.
/// </summary>
public static class Program {
	static Scene scene;

	public static void Main() {
		scene = new Scene();
		Scene.Run(Scene.FrameTime);
		Attack();
		Fighter();
		// Engine.Click only arms the label; GUILayout.Button reports it once, in the next frame's
		// OnGUI, which the overload runs straight after begin.
		Takedown("the \"Pick Up Ball\" button", () => Engine.Click("Pick Up Ball"));
		Takedown("TakeDownOne()", scene.takeDown.TakeDownOne);
	}

	static void Attack() {
		HitsAndBlocks hits = scene.player.GetComponent<HitsAndBlocks>();
		Console.WriteLine("== Attack alerts and lunge");
		scene.attackState.OnStateEnter(scene.playerAnimator, new AnimatorStateInfo(), 0);
		Scene.Run(Scene.FrameTime);
		Console.WriteLine($"entered without the flag: attack {hits.recentAttackType}, stamina {hits.stamina}, z {Z()}");
		scene.playerAnimator.SetBool("currentlyAttacking", true);
		scene.attackState.OnStateEnter(scene.playerAnimator, new AnimatorStateInfo(), 0);
		Console.WriteLine($"entered with the flag: attack {hits.recentAttackType}, damage {hits.recentAttackDamage}, stamina {hits.stamina}");
		for (int frame = 1; frame <= 3; frame++) {
			Scene.Run(Scene.FrameTime);
			Console.WriteLine($"lunge frame {frame}: z {Z()}");
		}
		scene.attackState.OnStateExit(scene.playerAnimator, new AnimatorStateInfo(), 0);
		Scene.Run(0.5f);
		Console.WriteLine($"left: currentlyAttacking {scene.playerAnimator.GetBool("currentlyAttacking")}, attack {hits.recentAttackType}, stamina {hits.stamina}, z {Z()} half a second later");
	}

	static void Fighter() {
		Animation animation = scene.fighter.GetComponent<Animation>();
		Console.WriteLine("== AI fighter animation");
		Console.WriteLine($"strike speeds: {animation["thrustHigh"].speed}, {animation["thrustMid"].speed}, {animation["parryMid"].speed}");
		Strike("PlayThrustHigh", scene.fighter.PlayThrustHigh);
		Strike("PlayThrustMid", scene.fighter.PlayThrustMid);
		Strike("PlayParryMid", scene.fighter.PlayParryMid);
		Walk("PlayAnimWalk(1)", () => scene.fighter.PlayAnimWalk(1));
		Walk("PlayAnimWalk(-1)", () => scene.fighter.PlayAnimWalk(-1));
		Walk("PlayAnimWalk(0)", () => scene.fighter.PlayAnimWalk(0));
		Walk("PlayAnimIdle", scene.fighter.PlayAnimIdle);
	}

	static void Strike(string call, Action play) {
		// Write leaves the line open, so any output that play() writes itself follows "sounds" on
		// it.
		Console.Write($"{call} sounds ");
		play();
		// With one-second clips played at speed 2, as FighterTests expects, 4 frames bring a
		// strike's time to 0.5 and 4 more bring it to 1, its length.
		Scene.Run(0.25f);
		Console.Write($"  after 0.25 s {scene.fighter.attackAnimationPlaying}");
		Scene.Run(0.25f);
		Console.WriteLine($", after 0.5 s {scene.fighter.attackAnimationPlaying}");
	}

	static void Walk(string call, Action play) {
		Animation animation = scene.fighter.GetComponent<Animation>();
		play();
		Scene.Run(1.5f);
		string[] clips = { "idle", "walkForward", "walkBack" };
		// Single throws unless exactly one of the three clips plays; 1.5 s is longer than their
		// one-second length, so a walk clip that doesn't loop has stopped by now.
		Console.WriteLine($"{call}: plays {clips.Single(animation.IsPlaying)}");
	}

	static void Takedown(string start, Action begin) {
		Console.WriteLine($"== Takedown through {start}");
		begin();
		Scene.Run(Scene.FrameTime);
		Takedown("started");
		Scene.Run(0.5f);
		Takedown("0.5 s later");
		Scene.Run(1);
		Takedown("1 s into the enemy's fade");
		// Counted from begin, the snapshots fall at 0.0625, 0.5625 and 1.5625 s, and, after this
		// run of 312 frames, at 21.0625 s.
		Scene.Run(19.5f);
		Takedown("as the hold ends");
		// Kept so that the release line can show how far the player moves in x once the hold is
		// over.
		float x = scene.player.transform.position.x;
		Scene.Run(2);
		Takedown("released");
		Console.WriteLine($"player x {x:0.###} as the hold ended, {scene.player.transform.position.x:0.###} now");
	}

	static void Takedown(string step) {
		FSM player = scene.player.GetComponent<FSM>(), enemy = scene.enemy.GetComponent<FSM>();
		BipedIKSolvers playerIK = scene.player.GetComponent<BipedIK>().solvers, enemyIK = scene.enemy.GetComponent<BipedIK>().solvers;
		IKSolverLimb hand = scene.takeDown.rightHandEnemy.GetComponent<LimbIK>().solver;
		Console.WriteLine($"{step}: FSMs {player.currentState}/{enemy.currentState}, {(scene.takeDownCamera.activeSelf ? "takedown" : "normal")} camera, interactions {string.Join(" ", scene.player.GetComponent<InteractionSystem>().interactions.Keys)}");
		Console.WriteLine($"  player animator: {Flags(player.anim, "justTakeDownAttack", "isTakeDownAttacking")} takeDownAttackTypeID {player.anim.GetInteger("takeDownAttackTypeID")}; enemy: {Flags(enemy.anim, "justTakeDownDefence", "isTakeDownDefending")} takeDownDefenceTypeID {enemy.anim.GetInteger("takeDownDefenceTypeID")}");
		Console.WriteLine($"  player IK: full body {scene.player.GetComponent<FullBodyBipedIK>().solver.IKPositionWeight:0.##}, {Weights(playerIK)}, pelvis y {playerIK.pelvis.positionOffset.y:0.##}; enemy IK: {Weights(enemyIK)}, hand {hand.IKPositionWeight:0.##}/{hand.IKRotationWeight:0.##}");
	}

	static string Flags(Animator animator, params string[] names) {
		return string.Join(" ", names.Select(name => $"{name} {animator.GetBool(name)}"));
	}

	static string Weights(BipedIKSolvers solvers) {
		return $"lookAt {solvers.lookAt.IKPositionWeight:0.##}, feet {solvers.leftFoot.IKPositionWeight:0.##}, spine {solvers.spine.IKPositionWeight:0.##}";
	}

	static string Z() {
		return scene.player.transform.position.z.ToString("0.###");
	}
}
