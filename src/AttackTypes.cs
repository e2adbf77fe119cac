/// <summary>
/// Kinds of attack recorded for the player; NONE means no attack.
/// </summary>
public enum AttackTypes {
	NONE,
	THRUST_HIGH,
	THRUST_MID
}
