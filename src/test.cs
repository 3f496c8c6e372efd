/*
 * Waits six seconds after the scene starts, then loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class test : MonoBehaviour {

    void Start ()
    {
        
        Invoke("levelstart", 6f);

    }

    void Update ()
    {
		
	}
    public void levelstart()
    {
        Application.LoadLevel(1);
    }

}
