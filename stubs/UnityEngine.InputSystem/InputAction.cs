// Stand-in for the engine's Input System package (UnityEngine.InputSystem): actions bound to control paths,
// which take the controls that the host presses and releases at the start of the next frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public static class InputSystem
    {
        static readonly Dictionary<string, float> controls = new Dictionary<string, float>();
        static readonly Queue<(string path, float value)> queued = new Queue<(string, float)>();
        internal static readonly List<InputAction> enabledActions = new List<InputAction>();

        /// <summary>Sets a control, such as &lt;Keyboard&gt;/space, to a value at the next frame; 0 releases it.</summary>
        public static void QueueValue(string controlPath, float value) => queued.Enqueue((controlPath.ToLowerInvariant(), value));

        internal static float Value(string path) => controls.TryGetValue(path, out float value) ? value : 0;

        internal static void Update()
        {
            while (queued.Count > 0)
            {
                var (path, value) = queued.Dequeue();
                controls[path] = value;
                foreach (var action in enabledActions.ToArray()) action.Refresh(path);
            }
        }

        internal static void Reset()
        {
            controls.Clear();
            queued.Clear();
        }
    }

    public class InputAction
    {
        public struct CallbackContext { }

        public struct CompositeSyntax
        {
            readonly List<(string path, float sign)> parts;

            internal CompositeSyntax(List<(string, float)> parts) { this.parts = parts; }

            /// <summary>A 1D axis: the Negative part counts as -1, the Positive part as +1.</summary>
            public CompositeSyntax With(string name, string binding)
            {
                parts.Add((binding.ToLowerInvariant(), name == "Negative" ? -1 : 1));
                return this;
            }
        }

        public event Action<CallbackContext> performed, canceled;

        // Each group is one bound control, or the parts of one composite.
        readonly List<List<(string path, float sign)>> groups = new List<List<(string, float)>>();
        float value;
        int pressedFrame = -1, releasedFrame = -1;

        public InputAction(string name = null, string binding = null)
        {
            if (binding != null) AddBinding(binding);
        }

        public void AddBinding(string path) => groups.Add(new List<(string, float)> { (path.ToLowerInvariant(), 1) });

        public CompositeSyntax AddCompositeBinding(string composite)
        {
            var parts = new List<(string, float)>();
            groups.Add(parts);
            return new CompositeSyntax(parts);
        }

        public void Enable()
        {
            if (!InputSystem.enabledActions.Contains(this)) InputSystem.enabledActions.Add(this);
        }

        public void Disable()
        {
            InputSystem.enabledActions.Remove(this);
            value = 0;
        }

        public bool WasPressedThisFrame() => pressedFrame == Time.frameCount;
        public bool WasReleasedThisFrame() => releasedFrame == Time.frameCount;
        public T ReadValue<T>() where T : struct => (T)(object)value;

        internal void Refresh(string path)
        {
            if (!groups.Any(group => group.Any(part => part.path == path))) return;
            // The group actuated the most drives the action.
            float next = groups.Select(group => group.Sum(part => part.sign * InputSystem.Value(part.path)))
                .OrderByDescending(v => Math.Abs(v)).First();
            if (next == value) return;
            if (value == 0) pressedFrame = Time.frameCount;
            value = next;
            if (next != 0)
            {
                performed?.Invoke(new CallbackContext());
                return;
            }
            releasedFrame = Time.frameCount;
            canceled?.Invoke(new CallbackContext());
        }
    }
}
