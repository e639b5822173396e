/*
 * Finds the dash, crystal and blackhole skills on the same GameObject in Awake; any that is
 * missing stays null.
 */
using UnityEngine;

public class SkillManager : MonoBehaviour
{
    public DashSkill dash { get; private set; }
    public CrystalSkill crystal { get; private set; }
    public BlackholeSkill blackhole { get; private set; }

    private void Awake()
    {
        dash = GetComponent<DashSkill>();
        crystal = GetComponent<CrystalSkill>();
        blackhole = GetComponent<BlackholeSkill>();
    }
}
