/*
 * Loads a scene by name after closing the pause menu found on this object or its children, or
 * opens a URL.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneAndURLLoader : MonoBehaviour
{
    private PauseMenu m_PauseMenu;
    void Awake()
    {

        m_PauseMenu = GetComponentInChildren<PauseMenu>();
    }

    public void SceneLoad(string sceneName) {
        m_PauseMenu.MenuOff();
        SceneManager.LoadScene(sceneName);
    }

    public void LoadURL(string url) {
        Application.OpenURL(url);
    }
}
