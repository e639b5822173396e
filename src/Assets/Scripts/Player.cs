/*
 * Gathers what the player's other scripts share: cached components, a state machine with seven
 * named states, input flags, collision flags and move parameters. Awake fills the components from
 * the same GameObject and builds the states, so any script reading rb, stats, skill or the states
 * must run after it. The state machine starts with no current state, and each state carries only a
 * name. The input and check flags are plain public fields that other scripts write and read, while
 * Update only counts the flask cooldown down.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    #region Components
    /// <summary>
    /// Null before Awake, and also null for any component the GameObject lacks.
    /// </summary>
    public Rigidbody2D rb { get; private set; }
    public CharacterStats stats { get; private set; }
    public PlayerStats playerStats { get; private set; }
    public SkillManager skill { get; private set; }
    public GameObject blackholeController; // Set by the blackhole while it exists

    [SerializeField] private Animator flaskEffectAnimator;
    [SerializeField] private GameObject healthBar;
    public Transform playerCenterTransform;
    public Transform attackCheck;
    #endregion

    #region States
    public PlayerStateMachine stateMachine { get; private set; }
    public PlayerState jumpState { get; private set; }
    public PlayerState wallSlideState { get; private set; }
    public PlayerState dashState { get; private set; }
    public PlayerState slideState { get; private set; }
    public PlayerState aimSwordState { get; private set; }
    public PlayerState keepDownState { get; private set; }
    public PlayerState blackholeState { get; private set; }
    #endregion

    #region Inputs
    [Header("Inputs")] // Change by InputManager
    public float xInput;
    public bool jumpInput;
    public bool keepDownInput;
    public bool attackInput;
    public bool dashInput;
    public bool swordThrowInput;
    public bool aimInput;
    public bool parryInput;
    #endregion

    #region Checks
    [Header("Checks")] // Change by collision checks and states
    public bool isGrounded;
    public bool isWalled;
    public bool isCeilinged;
    public bool isKeepDown;
    public bool isSteppedX;
    public bool isAttacking;
    public bool isKilling;
    public bool isEquippedFlask;
    #endregion

    #region Parameters
    [Header("Move info")]
    public float jumpForce;
    public int jumpRestTimes;
    public float dashDiraction;
    public int facingRight = 1;

    [Header("Flask info")]
    public float flaskCooldownTimer;
    #endregion

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        stats = GetComponent<CharacterStats>();
        playerStats = GetComponent<PlayerStats>();
        skill = GetComponent<SkillManager>();

        // These names are what the example host prints as the state in its status.
        stateMachine = new PlayerStateMachine();
        jumpState = new PlayerState("Jump");
        wallSlideState = new PlayerState("WallSlide");
        dashState = new PlayerState("Dash");
        slideState = new PlayerState("Slide");
        aimSwordState = new PlayerState("AimSword");
        keepDownState = new PlayerState("KeepDown");
        blackholeState = new PlayerState("Blackhole");
    }

    private void Update()
    {
        // There is no lower bound: the timer keeps falling below zero each frame until other code
        // sets it again.
        flaskCooldownTimer -= Time.deltaTime;
    }

    public void SetVelocity(float _xVelocity, float _yVelocity)
    {
        // Sets both axes at once; pass rb.velocity.y as the second value to keep the current
        // vertical speed.
        rb.velocity = new Vector2(_xVelocity, _yVelocity);
    }

    public void PlayerFlaskEffect(string _effectName)
    {
        // Plays the named state on the flask effect's Animator, not on one of the player's own.
        flaskEffectAnimator.Play(_effectName);
    }

    public void ShowPlayerHealthBar()
    {
        // Shows the healthBar object; HidePlayerHealthBar hides it again.
        healthBar.SetActive(true);
    }

    public void HidePlayerHealthBar()
    {
        healthBar.SetActive(false);
    }
}
