using System;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Turns Input System actions into static events so gameplay scripts need no reference to this
/// component.
/// </summary>
public class InputReceiver : MonoBehaviour
{
    #region Events
    public static event Action OnJumpPressed;
    public static event Action OnJumpReleased;
    public static event Action OnDodge;
    public static event Action OnPause;
    public static event Action OnStartDucking;
    public static event Action OnStopDucking;
    public static event Action<float> OnMovementUpdated;
    #endregion

    private PlayerControls playerControls;

    private InputAction moveAction;

    private void Awake()
    {
        // The controls are created in Awake so that OnEnable, which runs before Start, can enable
        // them.
        playerControls = new PlayerControls();
    }

    private void OnEnable()
    {
        playerControls.Enable();
    }

    private void OnDisable()
    {
        playerControls.Disable();
    }

    void Start()
    {
        // Handlers are hooked in Start, so input that arrives before the first frame raises no
        // events.
        playerControls.Movement.Jump.performed += ctx => OnJumpPressed?.Invoke();
        playerControls.Movement.Jump.canceled += ctx => OnJumpReleased?.Invoke();
        playerControls.Movement.Dodge.performed += ctx => OnDodge?.Invoke();
        playerControls.Movement.Duck.performed += ctx => OnStartDucking?.Invoke();
        playerControls.Movement.Duck.canceled += ctx => OnStopDucking?.Invoke();
        playerControls.UI.Start.performed += ctx => OnPause?.Invoke();

        // After a death, movement actions are disabled while UI actions such as pause keep
        // working.
        HazardTriggerCheck.OnPlayerDeath += DisableMovement;

        moveAction = playerControls.Movement.Move;
    }

    void Update()
    {
        // Movement is reported only on press or release, so listeners keep the last value instead
        // of reading it every frame.
        if (moveAction.WasPressedThisFrame() || moveAction.WasReleasedThisFrame())
        {
            OnMovementUpdated?.Invoke(moveAction.ReadValue<float>());
        }
    }

    private void OnDestroy()
    {
        // Each lambda is a new delegate instance, so these removals do not match the ones added in
        // Start.
        playerControls.Movement.Jump.performed -= ctx => OnJumpPressed?.Invoke();
        playerControls.Movement.Jump.canceled -= ctx => OnJumpReleased?.Invoke();
        playerControls.Movement.Dodge.performed -= ctx => OnDodge?.Invoke();
        playerControls.UI.Start.performed -= ctx => OnPause?.Invoke();

        HazardTriggerCheck.OnPlayerDeath -= DisableMovement;
    }

    private void DisableMovement() { playerControls.Movement.Disable(); }


}
