/*
 * Receives Unity Input System action callbacks and turns them into flags and state changes on the
 * player, the UI and the talk UI, through one static instance. Gameplay actions return early while
 * the UI reports the game as paused. The UI-panel, dialogue and continue actions run regardless of
 * pause. Most handlers set a flag on started or performed and clear it on canceled, leaving its
 * use to the player or UI. Jump, keep-down, dash, crystal, blackhole and flask also act at once.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class InputManager : MonoBehaviour
{
    public static InputManager instance;

    [Header("Parameters")]
    public Player player;
    public UI ui;
    public Talk_UI talk_UI;

    [Header("Components")]
    public PlayerInput playerInput;
    #region Input events callback

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(instance.gameObject);
            instance = this;
        }

        playerInput = gameObject.GetComponent<PlayerInput>();
    }

    private void Start()
    {
        // Looked up in Start, after the scene's Awake calls have set these singletons.
        player = PlayerManager.instance.player;
        ui = UI.instance;
        talk_UI = Talk_UI.instance;
    }
    public void GetHorizontalInput(InputAction.CallbackContext ctx)
    {
        if (UI.instance.isGamePaused) return;
        // The axis is read as one float. While the game is paused, the last value stays on the
        // player.
        player.xInput = ctx.ReadValue<float>();
    }

    public void Jump(InputAction.CallbackContext ctx)
    {

        if (UI.instance.isGamePaused) return;
        // jumpInput tracks whether the button is held: true on started, false on canceled.
        if (ctx.started)
        {
            player.jumpInput = true;
        }

        if (ctx.canceled)
        {
            player.jumpInput = false;
        }

        if (ctx.performed) // ignore the jump state if press keep down
        {
            // Returns without jumping while the player is walled.
            if (player.isWalled)
            {
                return;
            }
            else
            {
                // A normal jump enters the jump state only when there is no ceiling overhead and
                // jumps remain.
                if (!player.isKeepDown)
                {
                    if (!player.isCeilinged && player.jumpRestTimes > 0)
                    {
                        player.stateMachine.ChangeState(player.jumpState);
                    }
                }
                else if (player.isGrounded)
                {
                    // Jumping while keeping down on the ground sets the vertical velocity directly
                    // instead of using the jump state. Zeroing jumpRestTimes leaves no extra jump
                    // in the air.
                    player.SetVelocity(player.rb.velocity.x, player.jumpForce);
                    player.jumpRestTimes = 0;
                    // Stops the effect first because PlaySFX(int) returns while the effect is
                    // still playing. This lets the sound restart on every such jump.
                    AudioManager.instance?.StopSFX(22);
                    AudioManager.instance?.PlaySFX(22, null);
                }
            }
        }
    }

    public void KeepDown(InputAction.CallbackContext ctx)
    {
        if (UI.instance.isGamePaused) return;
        if (ctx.started)
        {
            player.keepDownInput = true;
        }

        if (ctx.canceled)
        {
            player.keepDownInput = false;
        }

        if (ctx.performed)
        {
            // Keep-down is refused during wall slide, dash, slide and sword aiming. Any other
            // state switches to keepDownState.
            if (player.stateMachine.currentState == player.wallSlideState)
            {
                return;
            }
            else if (player.stateMachine.currentState == player.dashState)
            {
                return;
            }
            else if (player.stateMachine.currentState == player.slideState)
            {
                return;
            }
            else if(player.stateMachine.currentState == player.aimSwordState)
            {
                return;
            }
            else
            {
                player.stateMachine.ChangeState(player.keepDownState);
            }
        }
    }

    public void Attack(InputAction.CallbackContext ctx)
    {
        if (UI.instance.isGamePaused) return;
        if (ctx.performed)
        {
            player.attackInput = true;
        }
        if (ctx.canceled)
        {
            player.attackInput = false;
        }
    }

    public void DashSkill(InputAction.CallbackContext ctx)
    {
        if (UI.instance.isGamePaused) return;
        if (ctx.started)
        {
            player.dashInput = true;
        }

        if (ctx.canceled)
        {
            player.dashInput = false;
        }

        if (ctx.performed)
        {
            // With DashType.None, the press does nothing.
            if (player.skill.dash.dashType == DashType.None)
            {
                return;
            }

            if (player.isWalled || player.isKeepDown || player.isSteppedX) // disable dash when walled, keeping down or stepped
            {
                return;
            }

            // The direction comes from horizontal input, falling back to facingRight when there is
            // no input and the player is not attacking. Example: attacking with xInput 0 leaves
            // the direction at 0, and the check below rejects the dash.
            player.dashDiraction = player.xInput;

            if ((!player.isAttacking) && (player.dashDiraction == 0))
            {
                player.dashDiraction = player.facingRight;
            }

            // UseSkill runs before the state change, and only when the skill is ready.
            if (player.skill.dash.SkillReady() && (player.dashDiraction != 0))
            {
                player.skill.dash.UseSkill();
                player.stateMachine.ChangeState(player.dashState);
            }
        }
    }

    public void SwordThrowSkill(InputAction.CallbackContext ctx)
    {
        if (UI.instance.isGamePaused) return;

        if (ctx.performed)
        {
            player.swordThrowInput = true;
        }

        if (ctx.canceled)
        {
            player.swordThrowInput = false;
        }
    }


    // press aiming cancel aiming
    public void Aim(InputAction.CallbackContext ctx)
    {
        if (UI.instance.isGamePaused) return;

        if (ctx.performed)
        {
            player.aimInput = true;
        }

        if (ctx.canceled)
        {
            player.aimInput = false;
        }
    }


    // When clicked show the prompt. When clicked one,  the prompt which have the same index will disappear
    public void CrystalSkill(InputAction.CallbackContext ctx)
    {
        if (UI.instance.isGamePaused) return;

        if (ctx.started)
        {
            // Acts on started, so one press fires at most one crystal, and none while isKilling is
            // set.
            if (player.isKilling) return;

            if (player.skill.crystal.SkillReady())
            {
                player.skill.crystal.UseSkill();
                // The effect index counts down from 14 using currentIndex as read after UseSkill.
                // For example, currentIndex 0 plays 14 and currentIndex 2 plays 12.
                AudioManager.instance?.PlaySFX(-player.skill.crystal.currentIndex + 14, null);
            }
        }
    }

    public void BlackholeSkill(InputAction.CallbackContext ctx)
    {
        if (UI.instance.isGamePaused) return;

        // Checks no phase. It returns while a blackhole controller exists, and it changes state
        // only when the skill is ready.
        if (player.blackholeController != null)
        {
            return;
        }

        if (player.isKilling) return;

        if (player.skill.blackhole.SkillReady())
        {
            player.stateMachine.ChangeState(player.blackholeState);
        }
    }

    public void ParrySkill(InputAction.CallbackContext ctx)
    {
        if (UI.instance.isGamePaused) return;

        if (ctx.performed)
        {
            player.parryInput = true;
        }

        if (ctx.canceled)
        {
            player.parryInput = false;
        }
    }

    public void FlaskUse(InputAction.CallbackContext ctx)
    {
        if (UI.instance.isGamePaused) return;
        // Use an empty flask will make changes
        if (player.flaskCooldownTimer < 0 && player.isEquippedFlask)
        {
            // Acts when the timer has gone below zero and a flask is equipped. onFlaskUse
            // listeners run only if any are subscribed, and the timer then restarts from the
            // inventory's flask cooldown.
            if (Inventory.instance.onFlaskUse != null) Inventory.instance.onFlaskUse();
            player.PlayerFlaskEffect("Both");
            player.flaskCooldownTimer = Inventory.instance.flaskCooldown;
            AudioManager.instance?.PlaySFX(12, null);
        }

    }

    public void CharacterUI(InputAction.CallbackContext context)
    {
        if (context.started)
        {
            // These UI flags are held flags: each is true from started until canceled.
            ui.characterUIInput = true;
        }
        if (context.canceled)
        {
            ui.characterUIInput = false;
        }
    }

    public void CraftUI(InputAction.CallbackContext context)
    {
        if (context.started)
        {
            ui.craftUIInput = true;
        }
        if (context.canceled)
        {
            ui.craftUIInput = false;
        }
    }

    public void SkillTreeUI(InputAction.CallbackContext context)
    {
        if (context.started)
        {
            ui.skillTreeUIInput = true;
        }
        if (context.canceled)
        {
            ui.skillTreeUIInput = false;
        }
    }
    public void EnemyCollectionUI(InputAction.CallbackContext context)
    {
        if (context.started)
        {
            ui.enemyCollectionUIInput = true;
        }
        if (context.canceled)
        {
            ui.enemyCollectionUIInput = false;
        }
    }
    public void OptionUI(InputAction.CallbackContext context)
    {
        if (context.started)
        {
            ui.optionUIInput = true;
        }
        if (context.canceled)
        {
            ui.optionUIInput = false;
        }
    }

    public void Interact(InputAction.CallbackContext context)
    {
        if (context.started)
        {
            ui.interactInput = true;
        }
        if (context.canceled)
        {
            ui.interactInput = false;
        }

    }

    public void Shopping(InputAction.CallbackContext context)
    {
        if (!context.started)
        {
            ui.shoppingInput = true;
        }
        if (context.canceled)
        {
            ui.shoppingInput = false;
        }
    }

    public void ThrowModule(InputAction.CallbackContext context)
    {
        if (context.started)
        {
            ui.throwModuleInput = true;
        }
        if (context.canceled)
        {
            ui.throwModuleInput = false;
        }
    }

    public void ContinueGame(InputAction.CallbackContext context)
    {
        // Cleared before RestartGame, so further callbacks of the same press do not restart the
        // game a second time.
        if (ui.isFailedMessageCompleted)
        {
            ui.isFailedMessageCompleted = false;
            ui.RestartGame();
        }
    }

    public void ChangeLine(InputAction.CallbackContext ctx)
    {
        if (ctx.started)
        {
            // Held flag for the talk UI, true from started until canceled.
            talk_UI.changeLineInput = true;
        }

        if (ctx.canceled)
        {
            talk_UI.changeLineInput = false;
        }
    }

    #endregion

}
