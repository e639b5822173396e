public class CrystalSkill : Skill
{
    public int currentIndex; // Index of the crystal prompt in use
}
