using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace SolviraDevelopment.Parameters
{
    /// <summary>
    /// A button that stays pressed, one pressed at a time among the ToggleButtons sharing its
    /// parent.
    /// </summary>
    public class ToggleButton : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField]
        [Tooltip("Whether the button starts pressed.")]
        private bool _pressed = false;

        [Tooltip("Raised when the button is pressed.")]
        public UnityEvent OnPressed = new UnityEvent();

        [Tooltip("Raised when the button is released.")]
        public UnityEvent OnReleased = new UnityEvent();

        public bool Pressed => _pressed;

        /// <summary>
        /// A user's click releases a pressed button and presses one that is not.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (_pressed) Release(true);
            else Click(true, true);
        }

        /// <summary>
        /// Presses the button and raises OnPressed, even if it was already pressed. With
        /// releaseOthers the other pressed buttons of the group are released first, raising their
        /// OnReleased only with notifyOthers.
        /// </summary>
        public void Click(bool releaseOthers, bool notifyOthers)
        {
            Transform parent = transform.parent;
            if (releaseOthers && parent != null)
            {
                for (int i = 0; i < parent.childCount; i++)
                {
                    ToggleButton other = parent.GetChild(i).GetComponent<ToggleButton>();
                    if (other != null && other != this && other._pressed) other.Release(notifyOthers);
                }
            }
            _pressed = true;
            OnPressed.Invoke();
        }

        private void Release(bool notify)
        {
            _pressed = false;
            if (notify) OnReleased.Invoke();
        }
    }
}
