// Stands in for the Unity engine: UnityEngine.UI Selectable, Button, Toggle, ToggleGroup and ScrollRect.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        bool _interactable = true;

        public bool interactable
        {
            get => _interactable;
            set => _interactable = value;
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        ButtonClickedEvent _onClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get => _onClick;
            set => _onClick = value;
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();
        /// <summary>
        /// A plain field: unlike Unity's group setter, assigning it registers nothing with the
        /// group.
        /// </summary>
        public ToggleGroup group;
        bool _isOn;

        /// <summary>Setting a new value raises onValueChanged. In a group, turning one on turns the one that was on
        /// off (its onValueChanged first), and the one that is on stays on.</summary>
        public bool isOn
        {
            get => _isOn;
            set => Set(value, true);
        }

        public void SetIsOnWithoutNotify(bool value) { Set(value, false); }

        void Set(bool value, bool notify)
        {
            if (_isOn == value || (!value && group != null && group._on == this)) return;
            _isOn = value;
            if (value && group != null) group.NotifyToggleOn(this);
            if (notify) onValueChanged.Invoke(value);
        }
    }

    /// <summary>At most one of its toggles is on; switching off is not allowed.</summary>
    public class ToggleGroup : UIBehaviour
    {
        internal Toggle _on;

        internal void NotifyToggleOn(Toggle toggle)
        {
            Toggle previous = _on;
            _on = toggle;
            if (previous != null && previous != toggle) previous.isOn = false;
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public enum MovementType
        {
            Unrestricted,
            Elastic,
            Clamped,
        }

        MovementType _movementType = MovementType.Elastic;

        public MovementType movementType
        {
            get => _movementType;
            set => _movementType = value;
        }
    }
}
