// Stand-in for the Standard Assets PauseMenu: only MenuOff, which the scripts call.
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    public void MenuOff()
    {
        Time.timeScale = 1f;
    }
}
