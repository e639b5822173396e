// Stand-in for Unity's Input System package (not Unity's code): action maps, actions with bindings and overrides,
// the 1D move composite, interactive rebinding, PlayerInput, and a device that presses and releases control paths.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public class InputBinding
    {
        public string path;
        public string overridePath;
        public bool isComposite;
        internal float value = 1;
        public string effectivePath => overridePath ?? path;
    }

    public class InputAction
    {
        public struct CallbackContext
        {
            internal int phase;
            internal float value;
            public bool started => phase == 0;
            public bool performed => phase == 1;
            public bool canceled => phase == 2;
            public TValue ReadValue<TValue>() where TValue : struct => (TValue)(object)value;
        }

        public event Action<CallbackContext> started, performed, canceled;
        public string name { get; }
        public List<InputBinding> bindings { get; } = new List<InputBinding>();
        public bool enabled { get; private set; }

        public InputAction(string _name, string _binding = null)
        {
            name = _name;
            if (_binding != null) bindings.Add(new InputBinding { path = _binding });
        }

        /// <summary>A 1D axis: binding 0 is the composite, 1 its negative part (-1), 2 its positive part (+1).</summary>
        public void AddCompositeBinding(string _negative, string _positive)
        {
            bindings.Add(new InputBinding { path = "1DAxis", isComposite = true });
            bindings.Add(new InputBinding { path = _negative, value = -1 });
            bindings.Add(new InputBinding { path = _positive });
        }

        public void ApplyBindingOverride(string _path)
        {
            foreach (InputBinding binding in bindings.Where(b => !b.isComposite)) binding.overridePath = _path;
        }

        public void ApplyBindingOverride(int _bindingIndex, string _path) => bindings[_bindingIndex].overridePath = _path;

        public void RemoveAllBindingOverrides() => bindings.ForEach(b => b.overridePath = null);
        public void Enable() => enabled = true;
        public void Disable() => enabled = false;
        public RebindingOperation PerformInteractiveRebinding() => new RebindingOperation(this);

        internal void Trigger(string _path, bool _pressed)
        {
            InputBinding binding = bindings.Find(b => !b.isComposite && b.effectivePath == _path);
            // A release fires canceled even while another part of the same 1D axis is still held.
            // The package's composite would instead report the held part's value as performed.
            if (!enabled || binding == null) return;
            if (_pressed)
            {
                started?.Invoke(new CallbackContext { phase = 0, value = binding.value });
                performed?.Invoke(new CallbackContext { phase = 1, value = binding.value });
            }
            else canceled?.Invoke(new CallbackContext { phase = 2 });
        }
    }

    public class InputActionMap
    {
        public string name { get; }
        public List<InputAction> actions { get; } = new List<InputAction>();

        public InputActionMap(string _name)
        {
            name = _name;
        }

        public InputAction AddAction(string _name, string _binding = null)
        {
            InputAction action = new InputAction(_name, _binding);
            actions.Add(action);
            return action;
        }

        public void Enable() => actions.ForEach(a => a.Enable());
        public void Disable() => actions.ForEach(a => a.Disable());
    }

    public class InputActionReference : ScriptableObject
    {
        public InputAction action { get; private set; }
        public static InputActionReference Create(InputAction _action) => new InputActionReference { action = _action };
    }

    /// <summary>Waits for the next press and binds it to the target binding, or cancels on the canceling path.</summary>
    public class RebindingOperation : IDisposable
    {
        internal static RebindingOperation running;
        private int bindingIndex;
        private string cancelPath;
        private Action<RebindingOperation> onComplete, onCancel;

        public InputAction action { get; }

        internal RebindingOperation(InputAction _action)
        {
            action = _action;
        }

        public RebindingOperation WithTargetBinding(int _bindingIndex)
        {
            bindingIndex = _bindingIndex;
            return this;
        }

        // The device presses one control at a time, so there is never a better match to wait for.
        public RebindingOperation OnMatchWaitForAnother(float _seconds) => this;

        public RebindingOperation WithCancelingThrough(string _path)
        {
            cancelPath = _path;
            return this;
        }

        public RebindingOperation OnComplete(Action<RebindingOperation> _callback)
        {
            onComplete = _callback;
            return this;
        }

        public RebindingOperation OnCancel(Action<RebindingOperation> _callback)
        {
            onCancel = _callback;
            return this;
        }

        public RebindingOperation Start()
        {
            // Only records the operation. The package's Start throws when the action is still
            // enabled, which this stub never checks.
            running = this;
            return this;
        }

        public void Dispose()
        {
            if (running == this) running = null;
        }

        internal void Match(string _path)
        {
            running = null;
            if (_path == cancelPath) onCancel?.Invoke(this);
            else
            {
                action.ApplyBindingOverride(bindingIndex, _path);
                onComplete?.Invoke(this);
            }
        }
    }

    public class PlayerInput : MonoBehaviour
    {
        public List<InputActionMap> actionMaps = new List<InputActionMap>();
        public InputActionMap currentActionMap { get; private set; }

        public void SwitchCurrentActionMap(string _mapName)
        {
            currentActionMap?.Disable();
            currentActionMap = actionMaps.Find(m => m.name == _mapName);
            currentActionMap.Enable();
        }
    }

    /// <summary>The device: a press fires started and performed on every enabled action bound to the path, a release fires canceled.</summary>
    public static class InputSystem
    {
        public static void Press(string _path) => Send(_path, true);
        public static void Release(string _path) => Send(_path, false);

        private static void Send(string _path, bool _pressed)
        {
            if (_pressed && RebindingOperation.running != null)
            {
                RebindingOperation.running.Match(_path);
                return;
            }
            // Only actions in a PlayerInput's maps receive the press; in the package, every
            // enabled action bound to the control would receive it.
            foreach (InputAction action in Object.FindObjectsOfType<PlayerInput>().SelectMany(p => p.actionMaps).SelectMany(m => m.actions).ToArray())
                action.Trigger(_path, _pressed);
        }
    }
}

namespace UnityEngine.InputSystem.Interactions
{
    // Options_UI imports this namespace; nothing in it is called.
    public class PressInteraction { }
}
