/// <summary>
/// States that an FSM can be put in through FSMUpdateState.
/// </summary>
public enum FSMState {
	MoveAround,
	ChasePlayer,
	TakeDown
}
