using UnityEngine;
using UnityEngine.SceneManagement;


//This class opens a specific scene or URL.

public class SceneAndURLLoader : MonoBehaviour {
    private PauseMenu m_PauseMenu;

    private void Awake() {
        m_PauseMenu = GetComponentInChildren<PauseMenu>();
    }

    public void SceneLoad(string sceneName) {
        // Needs a PauseMenu among the children. Without one this call throws and the scene never
        // loads.
        m_PauseMenu.MenuOff();
        SceneManager.LoadScene(sceneName);
    }

    public void LoadURL(string url) {
        Application.OpenURL(url);
    }
}
