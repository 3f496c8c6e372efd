/*
 * Creates an instance of the menuUI prefab when this object wakes.
 */
using UnityEngine;

public class MenuSceneLoader : MonoBehaviour {
    private GameObject m_Go;


    public GameObject menuUI;


    private void Awake() {
        if (m_Go == null) {
            m_Go = Instantiate(menuUI);
        }
    }
}
