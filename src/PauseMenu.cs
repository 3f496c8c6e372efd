using UnityEngine;

// The pause menu of the menu prefab that MenuSceneLoader spawns; SceneAndURLLoader turns it off
// before loading a scene, so that scene doesn't start paused.
public class PauseMenu : MonoBehaviour {

    public void MenuOff() {
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }
}
