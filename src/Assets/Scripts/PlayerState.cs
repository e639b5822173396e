/// <summary>
/// A player state that carries only its name, set once at construction.
/// </summary>
public class PlayerState
{
    public string stateName { get; private set; }

    public PlayerState(string _stateName)
    {
        stateName = _stateName;
    }
}
