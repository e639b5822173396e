/// <summary>
/// DashSkill is a Skill holding a DashType, None (0) or Dash (1).
/// </summary>
public enum DashType
{
    None,
    Dash
}

public class DashSkill : Skill
{
    public DashType dashType;
}
