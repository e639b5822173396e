/// <summary>
/// Adds nothing to Skill, so it has only the shared cooldown.
/// </summary>
public class BlackholeSkill : Skill
{
}
