// Stand-in for the Standard Assets PauseMenu: only MenuOff, which the scripts call.
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    private bool m_MenuOn;

    public void MenuOff()
    {
        m_MenuOn = false;
        Time.timeScale = 1f;
    }
}
