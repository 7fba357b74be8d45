/*
 * Holds the game's two action maps as objects built in code: Movement with Move, Jump, Dodge and
 * Duck, and UI with Start. Each action gets one binding in its property initializer and any
 * further bindings in its map's constructor. Enable and Disable on PlayerControls switch every
 * action of both maps at once.
 */
using UnityEngine.InputSystem;

/// <summary>
/// The game's input actions. In the engine this class is generated from the input actions asset; here it
/// is written out with the same maps, actions and bindings.
/// </summary>
public class PlayerControls
{
    public MovementActions Movement { get; } = new MovementActions();
    public UIActions UI { get; } = new UIActions();

    public void Enable()
    {
        Movement.Enable();
        UI.Enable();
    }

    public void Disable()
    {
        Movement.Disable();
        UI.Disable();
    }

    public class MovementActions
    {
        /// <summary>
        /// Move reads a float: the gamepad stick's x, or one of the keyboard composites added
        /// below.
        /// </summary>
        public InputAction Move { get; } = new InputAction("Move", binding: "<Gamepad>/leftStick/x");
        public InputAction Jump { get; } = new InputAction("Jump", binding: "<Keyboard>/space");
        public InputAction Dodge { get; } = new InputAction("Dodge", binding: "<Keyboard>/leftShift");
        public InputAction Duck { get; } = new InputAction("Duck", binding: "<Keyboard>/s");

        public MovementActions()
        {
            // Each composite is a 1D axis: a or the left arrow alone gives -1, d or the right
            // arrow gives +1, and both keys of a pair together give 0.
            Move.AddCompositeBinding("1DAxis").With("Negative", "<Keyboard>/a").With("Positive", "<Keyboard>/d");
            Move.AddCompositeBinding("1DAxis").With("Negative", "<Keyboard>/leftArrow").With("Positive", "<Keyboard>/rightArrow");
            Jump.AddBinding("<Gamepad>/buttonSouth");
            Dodge.AddBinding("<Gamepad>/buttonEast");
            Duck.AddBinding("<Keyboard>/downArrow");
        }

        public void Enable()
        {
            Move.Enable();
            Jump.Enable();
            Dodge.Enable();
            Duck.Enable();
        }

        public void Disable()
        {
            Move.Disable();
            Jump.Disable();
            Dodge.Disable();
            Duck.Disable();
        }
    }

    public class UIActions
    {
        public InputAction Start { get; } = new InputAction("Start", binding: "<Keyboard>/escape");

        public UIActions()
        {
            Start.AddBinding("<Gamepad>/start");
        }

        public void Enable()
        {
            Start.Enable();
        }

        public void Disable()
        {
            Start.Disable();
        }
    }
}
