using UnityEngine;
using UnityEngine.UI;

namespace SolviraDevelopment.Parameters
{
    /// <summary>
    /// Locks or unlocks every UI control on this object and below it.
    /// </summary>
    public class UIEnabler : MonoBehaviour
    {
        public bool Interactable
        {
            set
            {
                foreach (Selectable selectable in gameObject.GetComponentsInChildren<Selectable>(true))
                {
                    selectable.interactable = value;
                }
            }
        }
    }
}
