/*
 * Holds everything one save file keeps: the lost soul's amount, scene, position and facing;
 * string-keyed flags for candles, chests, NPCs and enemies; and key bindings and option values.
 * The constructor sets new-game values, which SaveManager uses when there is no file. When reading
 * a file, Newtonsoft.Json calls that constructor first and then sets the fields the file has. A
 * field the file lacks therefore keeps its new-game value.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GameData
{
    [Header("Lost Soul")]
    public int lostSoulAmount;
    public string lostSoulSceneName;
    public Vector2 lostSoulPosition;
    public float lostSoulFacingRight;

    [Header("Stuffs info")]
    public Dictionary<string, bool> candles;
    public Dictionary<string, bool> chests;
    public Dictionary<string, bool> npcs;
    public Dictionary<string, bool> enemies;

    [Header("Options")]
    public KeyBindings keyBindings;
    public bool mouseUse;
    public bool healBarUse;
    public float sfxVolume;
    public float bgmVolume;

    // The values of a new game
    public GameData()
    {
        lostSoulAmount = 0;
        lostSoulSceneName = "";
        lostSoulPosition = new Vector2(0, 0);
        lostSoulFacingRight = 1;

        candles = new Dictionary<string, bool>();
        chests = new Dictionary<string, bool>();
        npcs = new Dictionary<string, bool>();
        enemies = new Dictionary<string, bool>();

        // The defaults are Input System control paths, one for each action in KeyBindings.
        keyBindings = new KeyBindings
        {
            jumpKey = "<Keyboard>/space",
            moveLeftKey = "<Keyboard>/a",
            moveRightKey = "<Keyboard>/d",
            keepDownKey = "<Keyboard>/s",
            attackKey = "<Mouse>/leftButton",
            dashSkillKey = "<Keyboard>/leftShift",
            swordThrowSkillKey = "<Mouse>/rightButton",
            crystalSkillKey = "<Keyboard>/f",
            blackholeSkillKey = "<Keyboard>/r",
            parrySkillKey = "<Keyboard>/q",
            flaskUseKey = "<Keyboard>/1",
            characterUIKey = "<Keyboard>/c",
            craftUIKey = "<Keyboard>/b",
            skillTreeUIKey = "<Keyboard>/k",
            enemyCollectionUIKey = "<Keyboard>/l",
            optionsUIKey = "<Keyboard>/escape",
            inThrowModuelKey = "<Keyboard>/g"
        };
        mouseUse = false;
        healBarUse = true;
        sfxVolume = 1;
        bgmVolume = 1;
    }
}
