/*
 * Drives a legacy Animation component. Idle and walk clips loop on layer 0. The two thrusts and
 * the parry play once on layer 1, at speeds read from GameStatsManager. Each play call cross-fades
 * to its clip, and the attack clips also play a sound. Update turns whichever attack clip is
 * playing into the attackAnimationPlaying value that other code can poll.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class LegacyAnimation : MonoBehaviour {

	public AnimationClip idle;
	public AnimationClip walkForward;
	public AnimationClip walkBack;
	public AnimationClip thrustHigh;
	public AnimationClip thrustMid;
	public AnimationClip parryMid;
	public AttackAnimationPlaying attackAnimationPlaying;

	private Animation animation;
	public float animationSpeedAttack = 1;
	public float animationSpeedBlock = 1;

	void Start () {
		// Both speeds are taken from the shared AI attack animation speed, so values set in the
		// inspector are replaced at start.
		animationSpeedAttack = GameStatsManager.instance.AIAttackAnimationSpeed;
		animationSpeedBlock= GameStatsManager.instance.AIAttackAnimationSpeed;
		animation = GetComponent<Animation>();
		animation.wrapMode = WrapMode.Loop;

		// Layer 1 clips override the looping layer 0 movement while they play. Because they play
		// once, the walk or idle underneath shows again when they finish.
		animation[thrustHigh.name].wrapMode = WrapMode.Once;
		animation[thrustMid.name].wrapMode = WrapMode.Once;
		animation[parryMid.name].wrapMode = WrapMode.Once;
		animation[thrustHigh.name].layer = 1;
		animation[thrustMid.name].layer = 1;
		animation[parryMid.name].layer = 1;

		// Nothing plays until the first Play call, and SetSpeed must run after the clips have been
		// configured.
		animation.Stop();
		SetSpeed();

	}

	void SetSpeed(){
		animation[thrustHigh.name].speed = animationSpeedAttack;
		animation[thrustMid.name].speed = animationSpeedAttack;
		animation[parryMid.name].speed = animationSpeedBlock;

	}
	
	public void PlayAnimIdle() {
		animation.CrossFade(idle.name);
	}

	/// <summary>
	/// A zero input leaves whatever clip is already fading or playing.
	/// </summary>
	public void PlayAnimWalk(float h) {
		if(h > 0) {
			animation.CrossFade(walkForward.name);
		} else if(h < 0) {
			animation.CrossFade(walkBack.name);
		}
	}

	public void PlayThrustHigh(){

		animation.CrossFade(thrustHigh.name);
		MasterAudio.PlaySound("Whoosh");
	}

	public void PlayThrustMid(){
		animation.CrossFade(thrustMid.name);
		MasterAudio.PlaySound("Whoosh");
	}

	public void PlayParryMid(){
		MasterAudio.PlaySound("Whoosh");
		animation.CrossFade(parryMid.name);
	}
		
	void Update(){

		// The checks run in order mid, high, block, so if two clips overlap during a cross-fade
		// the earlier one in that order is reported.
		if(animation.IsPlaying(thrustMid.name)){
			attackAnimationPlaying = AttackAnimationPlaying.mid;
		}
		else if(animation.IsPlaying(thrustHigh.name)) {
			attackAnimationPlaying = AttackAnimationPlaying.high;
		}
		else if(animation.IsPlaying(parryMid.name)) {
			attackAnimationPlaying = AttackAnimationPlaying.block;
		}else{
			attackAnimationPlaying = AttackAnimationPlaying.none;
		}

	}
}
