/*
 * Update counts cooldownTimer down, UseSkill resets it to cooldown, and SkillReady needs it
 * strictly below zero. Even a new skill, starting at 0, waits one frame.
 */
using UnityEngine;

public class Skill : MonoBehaviour
{
    [SerializeField] protected float cooldown;
    protected float cooldownTimer;

    private void Update()
    {
        cooldownTimer -= Time.deltaTime;
    }

    public bool SkillReady()
    {
        return cooldownTimer < 0;
    }

    public void UseSkill()
    {
        cooldownTimer = cooldown;
    }
}
