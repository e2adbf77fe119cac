/*
 * Checks the AI fighter's play methods on a fresh scene: which strike is reported, that strikes
 * run at the AI speed, and that a walk of 0 leaves the current walk clip playing.
 */
using Xunit;

public class FighterTests {
	readonly Scene scene = new Scene();

	public FighterTests() {
		Scene.Run(Scene.FrameTime);
	}

	[Fact]
	public void StrikesReportWhichPlays() {
		scene.fighter.PlayThrustHigh();
		Scene.Run(Scene.FrameTime);
		Assert.Equal(AttackAnimationPlaying.high, scene.fighter.attackAnimationPlaying);
		scene.fighter.PlayThrustMid();
		Scene.Run(Scene.FrameTime);
		Assert.Equal(AttackAnimationPlaying.mid, scene.fighter.attackAnimationPlaying);
		scene.fighter.PlayParryMid();
		Scene.Run(Scene.FrameTime);
		Assert.Equal(AttackAnimationPlaying.block, scene.fighter.attackAnimationPlaying);
		scene.fighter.PlayAnimWalk(1);
		Assert.True(scene.fighter.GetComponent<UnityEngine.Animation>().IsPlaying("walkForward"));
	}

	[Fact]
	public void StrikeRunsAtTheAISpeedAndWalkZeroKeepsTheClip() {
		scene.fighter.PlayThrustHigh();
		// Seven frames bring a one-second clip at speed 2 to 0.875; the next frame makes it 1 and
		// ends it.
		Scene.Run(0.5f - Scene.FrameTime);
		Assert.Equal(AttackAnimationPlaying.high, scene.fighter.attackAnimationPlaying);
		Scene.Run(Scene.FrameTime);
		Assert.Equal(AttackAnimationPlaying.none, scene.fighter.attackAnimationPlaying);

		UnityEngine.Animation animation = scene.fighter.GetComponent<UnityEngine.Animation>();
		scene.fighter.PlayAnimWalk(-1);
		scene.fighter.PlayAnimWalk(0);
		Scene.Run(1.5f);
		Assert.True(animation.IsPlaying("walkBack"));
	}
}
