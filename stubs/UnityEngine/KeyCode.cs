// Stand-in for UnityEngine.KeyCode: the keys the scripts and the scenes map.
namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Plus, Minus,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        KeypadPlus, KeypadMinus, UpArrow, DownArrow, RightArrow, LeftArrow, PageUp, PageDown,
        JoystickButton7
    }
}
