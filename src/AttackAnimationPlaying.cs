/// <summary>
/// Names which strike animation, if any, the AI fighter is playing.
/// </summary>
public enum AttackAnimationPlaying {
	none,
	high,
	mid,
	block
}
