/*
 * Polls the keyboard each frame and invokes the event of every mapping whose key state matches its
 * activation mode, in list order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class KeyboardListener : MonoBehaviour
{
    public enum KeyActivation
    {
        Key,
        KeyDown,
        KeyUp
    }

    [System.Serializable]
    public class KeyMapping
    {
        public KeyCode key;
        /// <summary>
        /// Defaults to firing once per press.
        /// </summary>
        public KeyActivation KeyActivation = KeyActivation.KeyDown;
        public UnityEvent Event;
    }

    public List<KeyMapping> KeyMappings = new List<KeyMapping>();

    // Update is called once per frame
    void Update()
    {
        foreach (KeyMapping keyMapping in KeyMappings)
        {
            bool aboutToFire = false;

            // Key fires on every frame the key is held, KeyDown only on the frame it is pressed,
            // KeyUp only on the frame it is released.
            switch (keyMapping.KeyActivation)
            {
                case KeyActivation.Key:
                    aboutToFire = Input.GetKey(keyMapping.key);
                    break;

                case KeyActivation.KeyDown:
                    aboutToFire = Input.GetKeyDown(keyMapping.key);
                    break;

                case KeyActivation.KeyUp:
                    aboutToFire = Input.GetKeyUp(keyMapping.key);
                    break;
            }

            if (aboutToFire)
            {
                keyMapping.Event.Invoke();
            }
        }
    }
}
