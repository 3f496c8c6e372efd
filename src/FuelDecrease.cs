/*
 * Drains the fuel slider under this car while the shared isperson flag is set, and ejects the
 * player when it reaches zero. getOut undoes CollisionManager.GetIn: it hides the car camera,
 * re-enables the on-foot objects at the car's position, removes driving control and freezes the
 * car's physics.
 */
using UnityEngine;
using UnityEngine.UI;
using ControlFreak2;
using ControlFreak2.CrossPlatform;
using ControlFreak2.Demo;
using UnityStandardAssets.CrossPlatformInput;
using System.Collections.Generic;
public class FuelDecrease : MonoBehaviour {

    public static bool isperson;
    public static bool personactive;
    public List<GameObject> FPSObj;
    public GameObject HUD;
    public static FuelDecrease ins;
    public GameObject fuelfinish;
    public GameObject crosshair;

    void Start()
    {
        isperson = false;
        ins = this;
        personactive = true;
        
    }

    void Update()
    {
        if (isperson)
        {            
            // Drops by 2 per second regardless of frame rate; a slider at 100 empties in 50
            // seconds.
            gameObject.GetComponentInChildren<Slider>().value -= 2 * Time.deltaTime;
            if (gameObject.GetComponentInChildren<Slider>().value <= 0)
            {
                // getOut clears isperson, so this branch runs once rather than every frame.
                getOut();
                gameObject.GetComponent<Rigidbody>().isKinematic = true;
                fuelfinish.SetActive(true);
                Invoke("ok", 2);
            }
        }
    }
    public void getOut()
    {
        CollisionManager.Instance.cameras[0].SetActive(false);
        print("out");
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        foreach (GameObject go in FPSObj)
        {
            go.SetActive(true);
        }
        FPSObj[0].transform.position = gameObject.transform.position;
        gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
        gameObject.GetComponent<Rigidbody>().isKinematic = true;
        HUD.SetActive(false);
        if (GameObject.FindGameObjectWithTag("CrossHair") != null)
        {
            GameObject.FindGameObjectWithTag("CrossHair").SetActive(true);
        }
        isperson = false;
        crosshair.SetActive(true);
    }
        public void ok()
    {
        fuelfinish.SetActive(false);
    }
    public void c_Hair()
    {
        Instantiate(crosshair, transform.position, transform.rotation);
    }
}
