/*
 * On a click on this UI element, reloads the first loaded scene by its path.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
public class LevelReset : MonoBehaviour, IPointerClickHandler {

    public void OnPointerClick(PointerEventData data)
    {
        SceneManager.LoadScene(SceneManager.GetSceneAt(0).path);

    }

	// Update is called once per frame
	void Update () {
	
	}
}
