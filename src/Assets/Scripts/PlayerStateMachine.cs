/// <summary>
/// Holds the current state, which is null until ChangeState, and ChangeState only swaps it.
/// </summary>
public class PlayerStateMachine
{
    public PlayerState currentState { get; private set; }

    public void ChangeState(PlayerState _newState)
    {
        currentState = _newState;
    }
}
