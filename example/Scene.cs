/*
 * Builds in code what a Unity scene file would hold: the managers, both cameras, the player and
 * enemy with their animators, FSMs and IK, the animated AI fighter, and the takedown with its
 * targets, with fields set as the inspector would set them. Engine.Clear comes first because
 * Engine's component and coroutine lists are static, so each new Scene, one per test, starts alone
 * at time 0. Nothing here runs Awake or Start, so callers run a frame before they use the objects.
 */
using UnityEngine;
using RootMotion.FinalIK;

/// <summary>
/// The scene that a Unity scene file would hold, built in code: the objects, their components and
/// their inspector fields.
/// </summary>
public class Scene {
	/// <summary>
	/// This is 1/16 s, which is exact in binary, so summed frame times land exactly on 0.5, 1 or 20
	/// s.
	/// </summary>
	public const float FrameTime = 0.0625f;

	public GameObject player, enemy, normalCamera, takeDownCamera;
	public Animator playerAnimator;
	/// <summary>
	/// This is not a component, so the engine never calls it; Program and AttackTests call its
	/// enter and exit by hand.
	/// </summary>
	public AnimatorAlerts attackState = new AnimatorAlerts { attackType = AttackTypes.THRUST_HIGH };
	public LegacyAnimation fighter;
	public TakeDown takeDown;

	public Scene() {
		Engine.Clear();
		Add<GameStatsManager>("GameStatsManager").AIAttackAnimationSpeed = 2;
		normalCamera = new GameObject("NormalCamera");
		takeDownCamera = new GameObject("TakeDownCamera");
		takeDownCamera.SetActive(false);
		CameraTargetsManager cameras = Add<CameraTargetsManager>("CameraTargetsManager");
		cameras.normalCamera = normalCamera;
		cameras.takeDownCamera = takeDownCamera;

		enemy = new GameObject("Enemy");
		enemy.transform.position = new Vector3(0, 0, 3);
		enemy.AddComponent<Animator>();
		enemy.AddComponent<FSM>();
		enemy.AddComponent<BipedIK>();

		player = new GameObject("Player");
		playerAnimator = player.AddComponent<Animator>();
		player.AddComponent<FSM>().targetEnemy = enemy.transform;
		player.AddComponent<HitsAndBlocks>();
		player.AddComponent<MoveTowardsTarget>();
		player.AddComponent<InteractionSystem>();
		player.AddComponent<FullBodyBipedIK>();
		player.AddComponent<BipedIK>();

		Animation animation = Add<Animation>("AIFighter");
		fighter = animation.gameObject.AddComponent<LegacyAnimation>();
		fighter.idle = Clip(animation, "idle");
		fighter.walkForward = Clip(animation, "walkForward");
		fighter.walkBack = Clip(animation, "walkBack");
		fighter.thrustHigh = Clip(animation, "thrustHigh");
		fighter.thrustMid = Clip(animation, "thrustMid");
		fighter.parryMid = Clip(animation, "parryMid");

		takeDown = Add<TakeDown>("TakeDown");
		takeDown.playerEffected = player;
		// TakedownTests expects this 3 to show up as the player's takeDownAttackTypeID.
		takeDown.takeDownAnimatorID = 3;
		takeDown.toMoveTo = new GameObject("TakeDownSpot").transform;
		takeDown.toMoveTo.position = new Vector3(1, 0, 2);
		takeDown.body = Add<InteractionObject>("Body");
		takeDown.leftHand = Add<InteractionObject>("LeftHand");
		takeDown.rightHand = Add<InteractionObject>("RightHand");
		takeDown.leftLeg = Add<InteractionObject>("LeftLeg");
		takeDown.rightLeg = Add<InteractionObject>("RightLeg");
		takeDown.bodyEnemy = new GameObject("EnemyBody").transform;
		takeDown.leftHandEnemy = Add<LimbIK>("EnemyLeftHand").transform;
		takeDown.rightHandEnemy = Add<LimbIK>("EnemyRightHand").transform;
		takeDown.leftLegEnemy = new GameObject("EnemyLeftLeg").transform;
		takeDown.rightLegEnemy = new GameObject("EnemyRightLeg").transform;
	}

	static T Add<T>(string name) where T : Component, new() {
		return new GameObject(name).AddComponent<T>();
	}

	static AnimationClip Clip(Animation animation, string name) {
		AnimationClip clip = new AnimationClip { name = name, length = 1 };
		animation.AddClip(clip, name);
		return clip;
	}

	public static void Run(float seconds) {
		// Rounds up to whole frames: Run(0.5f) is 8 frames, Run(0.1f) is 2, and Run(0) runs none.
		for (float time = 0; time < seconds; time += FrameTime) {
			Engine.Frame(FrameTime);
		}
	}
}
