// The input paths of every rebindable action, saved with the game
[System.Serializable]
public struct KeyBindings
{
    /// <summary>
    /// Holds an Input System control path such as "&lt;Keyboard&gt;/space"; GameData gives every
    /// field a new-game value of this form.
    /// </summary>
    public string jumpKey;
    public string moveLeftKey;
    public string moveRightKey;
    public string keepDownKey;
    public string attackKey;
    public string dashSkillKey;
    public string swordThrowSkillKey;
    public string crystalSkillKey;
    public string blackholeSkillKey;
    public string parrySkillKey;
    public string flaskUseKey;
    public string characterUIKey;
    public string craftUIKey;
    public string skillTreeUIKey;
    public string enemyCollectionUIKey;
    public string optionsUIKey;
    public string inThrowModuelKey;
}
