using UnityEngine;
using DG.Tweening;
using System;

/// <summary>
/// Handles running, beat-timed jumps, dodging, ducking, slowdowns and inverted controls, and
/// reports each change through static events.
/// </summary>
public class PlayerController : MonoBehaviour
{
    #region Events
    public static event Action OnPlayerJump;
    public static event Action OnPlayerLand;
    public static event Action OnPlayerMove;
    public static event Action OnPlayerStop;
    public static event Action OnPlayerStopDodging;
    public static event Action OnPlayerDuck;
    public static event Action OnControlsInverted;
    public static event Action OnPlayerRegainedControls;
    #endregion


    #region Backend Stuff

    [Header("Backend Stuff")]
    [SerializeField] Rigidbody2D playerRb;
    [SerializeField] Vector2 groundCheckSize;
    [SerializeField] float castDistance;
    [SerializeField] LayerMask groundLayer;
    [SerializeField] GameObject fullHitboxCollider;
    [SerializeField] SpriteRenderer sprite;
    [SerializeField] ThemeMusicController themeMusicController;

    [SerializeField] Animator animator;
    #endregion

    #region Edit Values

    [Header("Edit Values")]
    [SerializeField] float moveSpeed = 5f;
    [SerializeField] float jumpForce = 30f;
    [SerializeField] float terminalVelocity = -6f;
    [SerializeField] float maxVerticalVelocity = 20f;
    [SerializeField] float dodgeTime = 1f;
    [SerializeField] float dodgeCooldown = 2.5f;
    [SerializeField] float slowDownDuration = 1f;
    [SerializeField] float slowDownFactor = 0.8f;
    [SerializeField] float invertControlsDuration = 1f;
    [SerializeField] float garlicSlowMultiplier = 0.2f;
    #endregion

    #region Beat Matching

    [Header("Beat Matching")]

    [SerializeField]
    private bool beatMatchingIsOn = true;
    #endregion



    private EPlayerState playerState = EPlayerState.Normal;

    /// <summary>
    /// Jump sets the lower gravity, and releasing the button restores normal gravity, so holding
    /// jump gives a longer arc.
    /// </summary>
    private float normalGravity = 10f;
    private float lowerGravity = 7f;

    private string animMoveValue = "moveValue";
    private string animIsGrounded = "isGrounded";
    private string animYVelocity = "yVelocity";
    private string animIsDead = "isDead";
    private string animIsDodging = "isDodging";
    private string animIsDucking = "isDucking";

    private float moveValue;
    private float dodgeTimer;
    private float dodgeCooldownTimer;
    private float invertedTimer = -0.5f;
    private float garlicSlowedSpeed;

    private BoxCollider2D standCollider;

    private bool isSlowedDown = false;
    public bool isTryingToUnduck = false;
    private bool isDodging = false;
    private bool isInverted = false;
    private bool isGrounded = false;
    private bool isPaused = false;

    void Start()
    {
        InputReceiver.OnJumpPressed += Jump;
        InputReceiver.OnJumpReleased += JumpCut;
        InputReceiver.OnDodge += Dodge;
        InputReceiver.OnStartDucking += StartDucking;
        InputReceiver.OnStopDucking += StopDucking;
        InputReceiver.OnMovementUpdated += SetMoveValue;
        PauseManager.OnPauseStateChanged += SetPaused;
        // Reaching the finish blocks jump, dodge and duck input the same way a pause does.
        FinishTrigger.OnFinishReached += HandleFinish;

        HazardTriggerCheck.OnPlayerDeath += HandleDeath;
        SlowDownTriggerCheck.OnSlowDown += HandleSlowDown;

        // Example: a multiplier of 0.2 gives 0.8, so the player moves at 80% speed while the
        // invert effect is active.
        garlicSlowedSpeed = 1f - garlicSlowMultiplier;

        standCollider = fullHitboxCollider.GetComponent<BoxCollider2D>();
    }

    void Update()
    {
        Move(moveValue);

        // Keeps trying to stand up every frame after the duck button is released, until there is
        // room overhead.
        if (isTryingToUnduck)
        {
            StopDucking();
        }

        CountdownTimer(Time.deltaTime);

        animator.SetFloat(animYVelocity, playerRb.velocity.y);
        isGrounded = CheckGround();
        animator.SetBool(animIsGrounded, isGrounded);
    }

    private void CountdownTimer(float deltaTime)
    {
        dodgeTimer = Mathf.Clamp(dodgeTimer - deltaTime, 0, dodgeTime);
        dodgeCooldownTimer = Mathf.Clamp(dodgeCooldownTimer - deltaTime, 0, dodgeTime + dodgeCooldown);
        // The timer may go down to -0.5, which keeps the slow effect for half a second after the
        // controls stop being inverted.
        invertedTimer = Mathf.Clamp(invertedTimer - deltaTime, -0.5f, invertControlsDuration);

        animator.SetBool(animIsDodging, isDodging);

        if (isInverted && invertedTimer <= 0)
        {
            isInverted = false;
            OnPlayerRegainedControls?.Invoke();
        }

        if (playerState == EPlayerState.Dodge && dodgeTimer <= 0 && isDodging)
        {
            isDodging = false;
            OnPlayerStopDodging?.Invoke();
            playerState = EPlayerState.Normal; 
        }
    }

    private bool CheckGround()
    {
        return Physics2D.BoxCast(transform.position, groundCheckSize, 0, -transform.up, castDistance, groundLayer);
    }
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireCube(transform.position - transform.up * castDistance, groundCheckSize);
    }

    private void Jump()
    {
        if(isPaused)
          return;

        // A jump needs ground under the player right now rather than the isGrounded value cached
        // in Update.
        if (!CheckGround())
            return;

        // When beat matching is off, the beat check still runs and logs, but it cannot block the
        // jump.
        if (!themeMusicController.ActionIsOnBeat() && beatMatchingIsOn)
            return;

        Debug.Log("Jump sound is Playing!");
        AkSoundEngine.PostEvent("Jump", gameObject);

        isGrounded = false;
        // Vertical velocity is reset before the impulse so every jump reaches the same height,
        // even while falling.
        playerRb.velocity = new Vector2(playerRb.velocity.x, 0);
        playerRb.AddForce(new Vector2(0, jumpForce), ForceMode2D.Impulse);

        playerRb.gravityScale = lowerGravity;
        OnPlayerJump?.Invoke();
    }

    private void JumpCut()
    {
        // Upward speed is capped at 0.5 on release, which cuts the jump short, while falling speed
        // is left as it is.
        playerRb.velocity = new Vector2(playerRb.velocity.x, Mathf.Min(playerRb.velocity.y, 0.5f));
        playerRb.gravityScale = normalGravity;
    }

    private void Move(float moveValue)
    {
        // Example: an input of 1 with inverting active becomes -1, then -0.8 after the 0.8 slow
        // factor.
        moveValue = invertedTimer > 0 ? -moveValue : moveValue;
        moveValue = invertedTimer > -0.5f ? moveValue * garlicSlowedSpeed : moveValue;

        // The 0.1 dead zone keeps the sprite facing its last direction when the input is near
        // zero.
        if (moveValue < -0.1f)
        {
            sprite.transform.localScale = new Vector3(-1, 1, 1);
        } 
        else if (moveValue > 0.1f)
        {
            sprite.transform.localScale = new Vector3(1, 1, 1);
        }

        animator.SetFloat(animMoveValue, Mathf.Abs(moveValue));

        if (moveValue != 0)
        {
            float speed = isSlowedDown ? moveSpeed * slowDownFactor : moveSpeed;

            // Horizontal speed is replaced outright each frame, and vertical speed is clamped
            // between terminal velocity and the maximum.
            playerRb.velocity = new Vector2(speed * moveValue, Mathf.Clamp(playerRb.velocity.y, terminalVelocity, maxVerticalVelocity));

            OnPlayerMove?.Invoke();
        }
        else
        {
            // With no input, horizontal velocity is set to zero, which also overrides any push
            // from physics.
            ResetSpeed();
        }
    }

    private void SetMoveValue(float value) { moveValue = value; }

    private void SetPaused(bool paused) { isPaused = paused; }

    private void HandleFinish() { isPaused = true; }

    private void HandleDeath()
    {
        ResetSpeed();
        animator.Play(animIsDead);
        animator.SetBool(animIsDead, true);
    }

    private void Dodge()
    {
        if(isPaused)
          return;
        if (playerState != EPlayerState.Normal)
            return;

        if (dodgeCooldownTimer > 0)
            return;

        dodgeTimer = dodgeTime;
        // The cooldown counts from the start of the dodge, so it covers the dodge time plus the
        // cooldown.
        dodgeCooldownTimer = dodgeTime + dodgeCooldown;
        isDodging = true;

        playerState = EPlayerState.Dodge;
    }

    public EPlayerState GetPlayerState() { return playerState; }

    private void StartDucking()
    {
        if(isPaused)
          return;

        Debug.Log("Duck sound is Playing!");
        AkSoundEngine.PostEvent("Duck", gameObject);

        // Ducking turns off the full standing hitbox, so only the smaller colliders remain active.
        fullHitboxCollider.SetActive(false);
        isTryingToUnduck = false;
        OnPlayerDuck?.Invoke();

        animator.SetBool(animIsDucking, true);
    }

    private void StopDucking()
    {
        isTryingToUnduck = true;

        if (CanStandUp())
        {
            fullHitboxCollider.SetActive(true);
            isTryingToUnduck = false;

            animator.SetBool(animIsDucking, false);
        }
    }

    private bool CanStandUp()
    {
        // Checks the standing box upward against the ground layer; any hit means there is a
        // ceiling, so the player stays ducked.
        RaycastHit2D hit = Physics2D.BoxCast(transform.position, standCollider.size, 0, Vector2.up, castDistance, groundLayer);

        return (hit.collider == null);
    }

    private void ResetSpeed()
    {
        moveValue = 0;
        playerRb.velocity = new Vector2(0, Mathf.Clamp(playerRb.velocity.y, terminalVelocity, maxVerticalVelocity));
        OnPlayerStop?.Invoke();
    }

    private void HandleSlowDown()
    {
        // Slowdowns do not stack, and a second trigger during one does not extend it.
        if (!isSlowedDown)
        {
            isSlowedDown = true;
            Timer.SetTimer(slowDownDuration, () => isSlowedDown = false);
        }
    }

    public void InvertControls()
    {
        Debug.Log("LoseControl sound is Playing!");
        AkSoundEngine.PostEvent("LoseControl", gameObject);

        // Triggering again resets the timer to the full duration instead of adding to it.
        invertedTimer = invertControlsDuration;
        isInverted = true;

        OnControlsInverted?.Invoke();
    }

    private void OnDestroy()
    {
        InputReceiver.OnJumpPressed -= Jump;
        InputReceiver.OnJumpReleased -= JumpCut;
        InputReceiver.OnDodge -= Dodge;
        InputReceiver.OnStartDucking -= StartDucking;
        InputReceiver.OnStopDucking -= StopDucking;
        InputReceiver.OnMovementUpdated -= SetMoveValue;
        PauseManager.OnPauseStateChanged -= SetPaused;
        FinishTrigger.OnFinishReached -= HandleFinish;

        HazardTriggerCheck.OnPlayerDeath -= HandleDeath;
        SlowDownTriggerCheck.OnSlowDown -= HandleSlowDown;
    }

}
