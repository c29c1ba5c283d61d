/*
 * UI callbacks that open a URL or load a named scene, resuming the child pause panel before
 * loading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneAndURLLoader : MonoBehaviour {

    PausePanel m_PauseMenu;


    void Awake()
    {
        m_PauseMenu = GetComponentInChildren<PausePanel>();
    }

    public void SceneLoad(string sceneName)
    {
        m_PauseMenu.Resume();
        SceneManager.LoadScene(sceneName);
    }

    public void LoadURL(string url)
    {
        Application.OpenURL(url);
    }
}
