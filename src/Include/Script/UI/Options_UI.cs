using System;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Interactions;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/* The options_UI script is responsible for handling the options UI in the game. In the options UI, the player can change the key bindings, 
mouse aiming and health bar settings and volume settings. It uses the InputActionReference to rebind the keys and save the key 
bindings in the SaveManager. Additionally, it handles the click events on the UI buttons and updates the key bindings and 
settings accordingly.
 */ 
public class Options_UI : MonoBehaviour, ISaveManager
{
    public KeyBindings originalKeybindings;
    public KeyBindings keyBindings;

    [Header("Input Reference info")]
    [SerializeField] private InputActionReference jumpActionRef;
    [SerializeField] private InputActionReference moveLeftActionRef;
    [SerializeField] private InputActionReference moveRightActionRef;
    [SerializeField] private InputActionReference keepDownActionRef;
    [SerializeField] private InputActionReference attackActionRef;
    [Space]
    [SerializeField] private InputActionReference dashSkillActionRef;
    [SerializeField] private InputActionReference swordThrowSkillActionRef;
    [SerializeField] private InputActionReference aimActionRef;
    [SerializeField] private InputActionReference crystalSkillActionRef;
    [SerializeField] private InputActionReference blackholeSkillActionRef;
    [SerializeField] private InputActionReference parrySkillActionRef;
    [Space]
    [SerializeField] private InputActionReference flaskUseActionRef;
    [Space]
    [SerializeField] private InputActionReference characterUIActionRef;
    [SerializeField] private InputActionReference craftUIActionRef;
    [SerializeField] private InputActionReference skillTreeUIActionRef;
    [SerializeField] private InputActionReference enemyCollectionUIActionRef;
    [SerializeField] private InputActionReference optionsUIActionRef;
    [Space]
    [SerializeField] private InputActionReference inThrowModuleActionRef;

    [Header("Button Text info")]
    [SerializeField] private TextMeshProUGUI jumpActionText;
    [SerializeField] private TextMeshProUGUI moveLeftActionText;
    [SerializeField] private TextMeshProUGUI moveRightActionText;
    [SerializeField] private TextMeshProUGUI keepDownActionText;
    [SerializeField] private TextMeshProUGUI attackActionText;
    [Space]
    [SerializeField] private TextMeshProUGUI dashSkillActionText;
    [SerializeField] private TextMeshProUGUI swordThrowSkillActionText;
    [SerializeField] private TextMeshProUGUI crystalSkillActionText;
    [SerializeField] private TextMeshProUGUI blackholeSkillActionText;
    [SerializeField] private TextMeshProUGUI parrySkillActionText;
    [Space]
    [SerializeField] private TextMeshProUGUI flaskUseActionText;
    [Space]
    [SerializeField] private TextMeshProUGUI characterUIActionText;
    [SerializeField] private TextMeshProUGUI craftUIActionText;
    [SerializeField] private TextMeshProUGUI skillTreeUIActionText;
    [SerializeField] private TextMeshProUGUI enemyCollectionUIActionText;
    [SerializeField] private TextMeshProUGUI optionsUIActionText;
    [Space]
    [SerializeField] private TextMeshProUGUI inThrowModuleActionText;


    [Header("Aiming info")]
    public Toggle mouseToggle;
    public bool mouseUse;

    [Header("Volume Slider info")]
    public VolumeSlider_UI sfxSliderUI;
    public VolumeSlider_UI bgmSliderUI;

    [Header("Heal Bar info")]
    public Toggle healthBarToggle;
    public bool healthBarUse;

    /// <summary>
    /// Strips the device prefix of a control path, so "&lt;Keyboard&gt;/space" becomes "space",
    /// then "[ SPACE ]" after ToUpper and the brackets. A path without a "&lt;...&gt;/" part is
    /// shown unchanged, only upper-cased.
    /// </summary>
    private string pattern = @"<[^>]+>/";

    // Delegate for the key bindings update
    public Action updateSkillKeyMap;
    public Action updateUIKeyMap;

    #region Initialization

    /// <summary>
    /// Start method that adds listeners for the mouse and health bar toggles.
    /// </summary>
    private void Start()
    {
        mouseToggle.onValueChanged.AddListener(OnMouseToggleChanged);
        healthBarToggle.onValueChanged.AddListener(OnHealthBarToggleChanged);

    }

    /// <summary>
    /// Initializes the options UI by setting the key bindings.
    /// Each binding is also applied to the input action.
    /// </summary>
    /// <param name="keyBindings">The key bindings to be used.</param>
    public void InitOptionUI(KeyBindings keyBindings)
    {
        jumpActionRef.action.ApplyBindingOverride(keyBindings.jumpKey);
        jumpActionText.text = "[ " + Regex.Replace(keyBindings.jumpKey, pattern, "").ToUpper() + " ]";

        // Move left and move right override bindings 1 and 2 of their actions. These indices must
        // match the ones that MoveLeftRebinding and MoveRightRebinding pass to Rebinding.
        moveLeftActionRef.action.ApplyBindingOverride(1, keyBindings.moveLeftKey);
        moveLeftActionText.text = "[ " + Regex.Replace(keyBindings.moveLeftKey, pattern, "").ToUpper() + " ]";

        moveRightActionRef.action.ApplyBindingOverride(2, keyBindings.moveRightKey);
        moveRightActionText.text = "[ " + Regex.Replace(keyBindings.moveRightKey, pattern, "").ToUpper() + " ]";

        keepDownActionRef.action.ApplyBindingOverride(keyBindings.keepDownKey);
        keepDownActionText.text = "[ " + Regex.Replace(keyBindings.keepDownKey, pattern, "").ToUpper() + " ]";

        attackActionRef.action.ApplyBindingOverride(keyBindings.attackKey);
        attackActionText.text = "[ " + Regex.Replace(keyBindings.attackKey, pattern, "").ToUpper() + " ]";

        dashSkillActionRef.action.ApplyBindingOverride(keyBindings.dashSkillKey);
        dashSkillActionText.text = "[ " + Regex.Replace(keyBindings.dashSkillKey, pattern, "").ToUpper() + " ]";

        swordThrowSkillActionRef.action.ApplyBindingOverride(keyBindings.swordThrowSkillKey);
        swordThrowSkillActionText.text = "[ " + Regex.Replace(keyBindings.swordThrowSkillKey, pattern, "").ToUpper() + " ]";

        // The aim action has no label of its own and always takes the sword throw key. Rebinding
        // keeps it in step on the duplicate, success and cancel paths.
        aimActionRef.action.ApplyBindingOverride(keyBindings.swordThrowSkillKey);

        crystalSkillActionRef.action.ApplyBindingOverride(keyBindings.crystalSkillKey);
        crystalSkillActionText.text = "[ " + Regex.Replace(keyBindings.crystalSkillKey, pattern, "").ToUpper() + " ]";

        blackholeSkillActionRef.action.ApplyBindingOverride(keyBindings.blackholeSkillKey);
        blackholeSkillActionText.text = "[ " + Regex.Replace(keyBindings.blackholeSkillKey, pattern, "").ToUpper() + " ]";

        parrySkillActionRef.action.ApplyBindingOverride(keyBindings.parrySkillKey);
        parrySkillActionText.text = "[ " + Regex.Replace(keyBindings.parrySkillKey, pattern, "").ToUpper() + " ]";

        flaskUseActionRef.action.ApplyBindingOverride(keyBindings.flaskUseKey);
        flaskUseActionText.text = "[ " + Regex.Replace(keyBindings.flaskUseKey, pattern, "").ToUpper() + " ]";

        characterUIActionRef.action.ApplyBindingOverride(keyBindings.characterUIKey);
        characterUIActionText.text = "[ " + Regex.Replace(keyBindings.characterUIKey, pattern, "").ToUpper() + " ]";

        craftUIActionRef.action.ApplyBindingOverride(keyBindings.craftUIKey);
        craftUIActionText.text = "[ " + Regex.Replace(keyBindings.craftUIKey, pattern, "").ToUpper() + " ]";

        skillTreeUIActionRef.action.ApplyBindingOverride(keyBindings.skillTreeUIKey);
        skillTreeUIActionText.text = "[ " + Regex.Replace(keyBindings.skillTreeUIKey, pattern, "").ToUpper() + " ]";

        enemyCollectionUIActionRef.action.ApplyBindingOverride(keyBindings.enemyCollectionUIKey);
        enemyCollectionUIActionText.text = "[ " + Regex.Replace(keyBindings.enemyCollectionUIKey, pattern, "").ToUpper() + " ]";

        optionsUIActionRef.action.ApplyBindingOverride(keyBindings.optionsUIKey);
        optionsUIActionText.text = "[ " + Regex.Replace(keyBindings.optionsUIKey, pattern, "").ToUpper() + " ]";

        inThrowModuleActionRef.action.ApplyBindingOverride(keyBindings.inThrowModuelKey);
        inThrowModuleActionText.text = "[ " + Regex.Replace(keyBindings.inThrowModuelKey, pattern, "").ToUpper() + " ]";
    }

    #endregion

    #region Key Binding  

    /// <summary>
    /// Starts the rebinding process for a given input action.
    /// </summary>
    /// <param name="_playerInput">The player input component.</param>
    /// <param name="_functionName">The name of the function to rebind.</param>
    /// <param name="_bindingIndex">The binding index of the input action (default is 0).</param>
    public void Rebinding(PlayerInput _playerInput, string _functionName, int _bindingIndex = 0)
    {
        // This is set only for "Sword Throw Skill". It makes every path also remove, restore or
        // apply the aim action's override.
        bool isThrowSwordRebinding = false;

        InputActionReference tempRef = null;
        TextMeshProUGUI tempText = null;
        string tempString = "";

        switch (_functionName)
        {
            case "Jump":
                tempRef = jumpActionRef;
                tempText = jumpActionText;

                break;
            case "Move Left":
                tempRef = moveLeftActionRef;
                tempText = moveLeftActionText;

                break;
            case "Move Right":
                tempRef = moveRightActionRef;
                tempText = moveRightActionText;

                break;
            case "Keep Down":
                tempRef = keepDownActionRef;
                tempText = keepDownActionText;

                break;
            case "Attack":
                tempRef = attackActionRef;
                tempText = attackActionText;

                break;
            case "Dash Skill":
                tempRef = dashSkillActionRef;
                tempText = dashSkillActionText;

                break;
            case "Sword Throw Skill":
                isThrowSwordRebinding = true;
                tempRef = swordThrowSkillActionRef;
                tempText = swordThrowSkillActionText;

                break;
            case "Crystal Skill":
                tempRef = crystalSkillActionRef;
                tempText = crystalSkillActionText;

                break;
            case "Blackhole Skill":
                tempRef = blackholeSkillActionRef;
                tempText = blackholeSkillActionText;

                break;
            case "Parry Skill":
                tempRef = parrySkillActionRef;
                tempText = parrySkillActionText;

                break;
            case "Flask Use":
                tempRef = flaskUseActionRef;
                tempText = flaskUseActionText;

                break;
            case "Character UI":
                tempRef = characterUIActionRef;
                tempText = characterUIActionText;

                break;
            case "Craft UI":
                tempRef = craftUIActionRef;
                tempText = craftUIActionText;

                break;
            case "Skill Tree UI":
                tempRef = skillTreeUIActionRef;
                tempText = skillTreeUIActionText;

                break;
            case "Enemy Collection UI":
                tempRef = enemyCollectionUIActionRef;
                tempText = enemyCollectionUIActionText;

                break;
            case "Options UI":
                tempRef = optionsUIActionRef;
                tempText = optionsUIActionText;

                break;
            case "In Throw Module":
                tempRef = inThrowModuleActionRef;
                tempText = inThrowModuleActionText;

                break;
            default:
                break;
        }

        // _functionName must match one of the cases above. Otherwise tempRef and tempText stay
        // null and this line throws. The old path is read before the overrides are removed so it
        // can be restored later.
        string originKeyPath = tempRef.action.bindings[_bindingIndex].effectivePath;

        // Every path out of the rebinding switches back to "Control", so a rebinding that never
        // completes or cancels leaves "Rebinding" as the current map.
        _playerInput.SwitchCurrentActionMap("Rebinding");

        tempText.text = "Waiting...";
        tempRef.action.RemoveAllBindingOverrides();

        // The Input System refuses to start an interactive rebinding on an enabled action, so the
        // action is disabled first. The aim action is cleared and disabled the same way.
        tempRef.action.Disable();

        if (isThrowSwordRebinding == true)
        {
            aimActionRef.action.RemoveAllBindingOverrides();
            aimActionRef.action.Disable();
        }

        // After the first matching control, the rebinding waits 0.1 s for a better candidate.
        // Escape cancels instead of being bound, so escape can never become a binding here.
        tempRef.action.PerformInteractiveRebinding()
            .WithTargetBinding(_bindingIndex)
            .OnMatchWaitForAnother(0.1f)
            .WithCancelingThrough("<Keyboard>/escape")
            .OnComplete(operation =>
            {
                // The interactive rebinding has written its result as an override, so
                // effectivePath is now the newly pressed control's path.
                tempString = operation.action.bindings[_bindingIndex].effectivePath;

                // If the input key already exists, display the original key path.
                if (IsInputKeyAreadyExists(tempString))
                {
                    operation.Dispose();

                    _playerInput.SwitchCurrentActionMap("Control");

                    tempRef.action.Enable();
                    tempRef.action.ApplyBindingOverride(_bindingIndex, originKeyPath);

                    if (isThrowSwordRebinding == true)
                    {
                        aimActionRef.action.ApplyBindingOverride(originKeyPath);
                        aimActionRef.action.Enable();
                    }

                    tempText.text = "[ " + Regex.Replace(originKeyPath, pattern, "").ToUpper() + " ]";

                    // Returning here skips UpdateKeyBindings, so keyBindings and the in-game key
                    // texts keep the old key.
                    return;
                }

                if (isThrowSwordRebinding == true)
                {
                    aimActionRef.action.ApplyBindingOverride(tempString);
                    aimActionRef.action.Enable();
                }

                // Update rebinding text
                tempText.text = "[ " + Regex.Replace(tempString, pattern, "").ToUpper() + " ]";

                operation.Dispose();

                _playerInput.SwitchCurrentActionMap("Control");

                tempRef.action.Enable();

                // Update KeyBindings structure
                UpdateKeyBindings(_functionName, tempString);
            })
            .OnCancel(operation =>
            {
                // Restore the key path that the rebinding started from.
                tempRef.action.ApplyBindingOverride(_bindingIndex, originKeyPath);

                if (isThrowSwordRebinding == true)
                {
                    aimActionRef.action.ApplyBindingOverride(originKeyPath);
                }

                // The override was just set back to originKeyPath, so this reads the original
                // path. The UpdateKeyBindings call below writes the old key back.
                tempString = operation.action.bindings[_bindingIndex].effectivePath;
                tempText.text = "[ " + Regex.Replace(tempString, pattern, "").ToUpper() + " ]";

                operation.Dispose();

                _playerInput.SwitchCurrentActionMap("Control");

                // Here the whole current map ("Control") is enabled, not just tempRef's action as
                // on the completion path.
                _playerInput.currentActionMap.Enable();

                UpdateKeyBindings(_functionName, tempString);
            })
            .Start();
    }

    /// <summary>
    /// Updates the key bindings based on the given input.
    /// </summary>
    /// <param name="_functionName">The name of the input function.</param>
    /// <param name="tempString">The temporary string.</param>
    private void UpdateKeyBindings(string _functionName, string tempString)
    {
        // The Unity UI button interaction is only for skill-related keys and UI-related buttons.
        switch (_functionName)
        {
            case "Jump":
                keyBindings.jumpKey = tempString;
                break;
            case "Move Left":
                keyBindings.moveLeftKey = tempString;
                break;
            case "Move Right":
                keyBindings.moveRightKey = tempString;
                break;
            case "Keep Down":
                keyBindings.keepDownKey = tempString;
                break;
            case "Attack":
                keyBindings.attackKey = tempString;
                break;
            case "Dash Skill":
                keyBindings.dashSkillKey = tempString;

                UpdateInGameUISkillKeyText();
                break;
            case "Sword Throw Skill":
                keyBindings.swordThrowSkillKey = tempString;

                UpdateInGameUISkillKeyText();
                break;
            case "Crystal Skill":
                keyBindings.crystalSkillKey = tempString;

                UpdateInGameUISkillKeyText();
                break;
            case "Blackhole Skill":
                keyBindings.blackholeSkillKey = tempString;

                UpdateInGameUISkillKeyText();
                break;
            case "Parry Skill":
                keyBindings.parrySkillKey = tempString;

                UpdateInGameUISkillKeyText();
                break;
            case "Flask Use":
                keyBindings.flaskUseKey = tempString;

                UpdateInGameUISkillKeyText();
                break;
            case "Character UI":
                keyBindings.characterUIKey = tempString;

                UpdateInGameUIUIKeyText();
                break;
            case "Craft UI":
                keyBindings.craftUIKey = tempString;

                UpdateInGameUIUIKeyText();
                break;
            case "Skill Tree UI":
                keyBindings.skillTreeUIKey = tempString;

                UpdateInGameUIUIKeyText();
                break;
            case "Enemy Collection UI":
                keyBindings.enemyCollectionUIKey = tempString;

                UpdateInGameUIUIKeyText();
                break;
            case "Options UI":
                keyBindings.optionsUIKey = tempString;

                UpdateInGameUIUIKeyText();
                break;
            case "In Throw Module":
                keyBindings.inThrowModuelKey = tempString;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Updates the in-game UI's skill key text.
    /// </summary>
    private void UpdateInGameUISkillKeyText()
    {
        // Invoke the skill key update delegate
        updateSkillKeyMap?.Invoke();
    }

    /// <summary>
    /// Updates the in-game UI text for the UI keys.
    /// </summary>
    private void UpdateInGameUIUIKeyText()
    {
        // Invoke the UI key update delegate
        updateUIKeyMap?.Invoke();
    }


    /// <summary>
    /// Rebinds the jump input action.
    /// </summary>
    public void JumpRebinding()
    {
        Rebinding(InputManager.instance.playerInput, "Jump", 0);
    }

    /// <summary>
    /// Rebinds the "Move Left" action.
    /// </summary>
    public void MoveLeftRebinding()
    {
        // Index 1 must match the binding index that InitOptionUI uses for move left.
        Rebinding(InputManager.instance.playerInput, "Move Left", 1);
    }

    /// <summary>
    /// Rebinds the player input to move the character to the right.
    /// </summary>
    public void MoveRightRebinding()
    {
        // Index 2 must match the binding index that InitOptionUI uses for move right.
        Rebinding(InputManager.instance.playerInput, "Move Right", 2);
    }

    /// <summary>
    /// Rebinds the "Keep Down" action.
    /// </summary>
    public void KeepDownRebinding()
    {
        Rebinding(InputManager.instance.playerInput, "Keep Down", 0);
    }

    /// <summary>
    /// Rebinds the player input to the "Attack" action.
    /// </summary>
    public void AttackRebinding()
    {
        Rebinding(InputManager.instance.playerInput, "Attack", 0);
    }

    /// <summary>
    /// Rebinds the dash skill input action.
    /// </summary>
    public void DashSkillRebinding()
    {
        Rebinding(InputManager.instance.playerInput, "Dash Skill", 0);
    }

    /// <summary>
    /// Rebinds the sword throw skill input action.
    /// </summary>
    public void SwordThrowSkillRebinding()
    {
        Rebinding(InputManager.instance.playerInput, "Sword Throw Skill", 0);
    }

    /// <summary>
    /// Rebinds the crystal skill input action.
    /// </summary>
    public void CrystalSkillRebinding()
    {
        Rebinding(InputManager.instance.playerInput, "Crystal Skill", 0);
    }

    /// <summary>
    /// Rebinds the blackhole skill input action.
    /// </summary>
    public void BlackholeSkillRebinding()
    {
        Rebinding(InputManager.instance.playerInput, "Blackhole Skill", 0);
    }

    /// <summary>
    /// Rebinds the parry skill input action.
    /// </summary>
    public void ParrySkillRebinding()
    {
        Rebinding(InputManager.instance.playerInput, "Parry Skill", 0);
    }

    /// <summary>
    /// Rebinds the flask usage input.
    /// </summary>
    public void FlaskUseRebinding()
    {
        Rebinding(InputManager.instance.playerInput, "Flask Use", 0);
    }

    /// <summary>
    /// Rebinds the input action for opening the character UI.
    /// </summary>
    public void CharacterUIRebinding()
    {
        Rebinding(InputManager.instance.playerInput, "Character UI", 0);
    }

    /// <summary>
    /// Rebinds the input action for opening the Craft UI.
    /// </summary>
    public void CraftUIRebinding()
    {
        Rebinding(InputManager.instance.playerInput, "Craft UI", 0);
    }

    /// <summary>
    /// Rebinds the skill tree UI action.
    /// </summary>
    public void SkillTreeUIRebinding()
    {
        Rebinding(InputManager.instance.playerInput, "Skill Tree UI", 0);
    }

    /// <summary>
    /// Rebinds the enemy collection UI input action.
    /// </summary>
    public void EnemyCollectionUIRebinding()
    {
        Rebinding(InputManager.instance.playerInput, "Enemy Collection UI", 0);
    }

    /// <summary>
    /// Rebinds the in-game options UI.
    /// </summary>
    public void OptionsUIRebinding()
    {
        Rebinding(InputManager.instance.playerInput, "Options UI", 0);
    }

    /// <summary>
    /// Handles the rebinding of the throw module for the player's sword aiming.
    /// </summary>
    public void InThrowModuleRebinding()
    {
        Rebinding(InputManager.instance.playerInput, "In Throw Module", 0);
    }

    #endregion

    #region Mouse Toggle

    /// <summary>
    /// Event handler for the mouse toggle change event.
    /// </summary>
    /// <param name="isOn">True if the mouse toggle is turned on, false otherwise.</param>
    public void OnMouseToggleChanged(bool isOn)
    {
        mouseUse = isOn;
    }

    #endregion

    #region Input Key Check

    /// <summary>
    /// Checks if the given input key already exists in the key bindings.
    /// </summary>
    /// <param name="_inputKey">The input key to check.</param>
    /// <returns>True if the input key already exists, false otherwise.</returns>
    public bool IsInputKeyAreadyExists(string _inputKey)
    {
        // It also prevents Ui button-related shortcut key rebinding by determining if skill-related key bindings are identical.
        if (_inputKey == keyBindings.jumpKey ||
            _inputKey == keyBindings.moveLeftKey ||
            _inputKey == keyBindings.moveRightKey ||
            _inputKey == keyBindings.keepDownKey ||
            _inputKey == keyBindings.attackKey ||
            _inputKey == keyBindings.dashSkillKey ||
            _inputKey == keyBindings.swordThrowSkillKey ||
            _inputKey == keyBindings.crystalSkillKey ||
            _inputKey == keyBindings.blackholeSkillKey ||
            _inputKey == keyBindings.parrySkillKey ||
            _inputKey == keyBindings.flaskUseKey ||
            _inputKey == keyBindings.characterUIKey ||
            _inputKey == keyBindings.craftUIKey ||
            _inputKey == keyBindings.skillTreeUIKey ||
            _inputKey == keyBindings.enemyCollectionUIKey ||
            _inputKey == keyBindings.optionsUIKey ||
            _inputKey == keyBindings.inThrowModuelKey)
        {
            return true;
        }

        return false;
    }
    #endregion

    #region Enemy Healthbar Toggle

    /// <summary>
    /// Event handler for the health bar toggle change event.
    /// </summary>
    /// <param name="isOn">True if the health bar toggle is turned on, false otherwise.</param>
    public void OnHealthBarToggleChanged(bool isOn)
    {
        healthBarUse = isOn;

        if (isOn == true)
        {
            // healthBarUse is already set true, but while isKilling is true the bar is not shown.
            // It is not shown later by this handler either.
            if (PlayerManager.instance.player.isKilling == true)
            {
                return;
            }
            PlayerManager.instance.player.ShowPlayerHealthBar();
        }
        else
        {
            PlayerManager.instance.player.HidePlayerHealthBar();
        }
    }
    #endregion

    #region Save & Load
    /// <summary>
    /// Loads the options data from the specified game data object.
    /// </summary>
    /// <param name="_data">The game data object containing the options data.</param>
    public void LoadData(GameData _data)
    {
        keyBindings = _data.keyBindings;
        originalKeybindings = keyBindings;

        // Setting isOn raises onValueChanged only when the value changes. If Start has already
        // added the listeners, the toggle handlers run here, and the health bar one reaches
        // PlayerManager.instance.player. The fields are assigned explicitly as well, so they match
        // the save data either way.
        mouseToggle.isOn = _data.mouseUse;
        mouseUse = _data.mouseUse;

        healthBarToggle.isOn = _data.healBarUse;
        healthBarUse = _data.healBarUse;

        sfxSliderUI.slider.value = _data.sfxVolume;
        // The mixer is set directly instead of relying on a slider change event, which does not
        // fire when the loaded value equals the slider's current value.
        sfxSliderUI.SetMixerParameter(sfxSliderUI.slider.value);

        bgmSliderUI.slider.value = _data.bgmVolume;
        bgmSliderUI.SetMixerParameter(bgmSliderUI.slider.value);

        // This runs last so the overrides and labels use the bindings just loaded.
        InitOptionUI(keyBindings);
    }

    /// <summary>
    /// Saves the game data.
    /// </summary>
    /// <param name="_data">The game data to save.</param>
    public void SaveData(ref GameData _data)
    {
        // Only the live keyBindings are saved. originalKeybindings is not written back.
        _data.keyBindings = keyBindings;
        _data.mouseUse = mouseUse;
        _data.healBarUse = healthBarUse;

        _data.sfxVolume = sfxSliderUI.slider.value;
        _data.bgmVolume = bgmSliderUI.slider.value;
    }

    #endregion

    #region UI Control
    /// <summary>
    /// Saves the game and loads the main menu scene.
    /// </summary>
    public void SaveTheGame()
    {
        UI.instance.ContinueGame();
        // The game is saved before the scene load. A single-mode LoadScene unloads the current
        // scene's objects, including this one unless it is kept across loads.
        SaveManager.instance.SaveGame();

        SceneManager.LoadScene("Main Menu");
    }
    #endregion
}
