/*
 * Hands a car between the on-foot player and driving. When a collider tagged "Car" enters this
 * trigger, its fuel drain, control and physics are switched on, its first child is stored as the
 * driving camera, and the get-in button becomes usable. Leaving the trigger disables the button
 * and fuel drain and freezes the car's physics. GetIn then hides the on-foot objects, shows the
 * car camera and HUD, and sets the shared FuelDecrease.isperson flag. The static Instance lets
 * FuelDecrease reach the cameras array when the player gets out.
 */
using UnityEngine;
using UnityEngine.UI;
using ControlFreak2;
using ControlFreak2.CrossPlatform;
using ControlFreak2.Demo;
using UnityStandardAssets.CrossPlatformInput;
using System.Collections.Generic;

public class CollisionManager : MonoBehaviour {

    public GameObject HUD;
    public GameObject FPSPlayer;
    public List<GameObject> FPSObj;
    public GameObject[] cameras;
    public bool isperson;
    public GameObject btn;
    public GameObject current_car;
    public static CollisionManager Instance;
    public GameObject fuelfinish;
    public GameObject crosshair;
    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start () {
        isperson = false;
        Instance = this;
        fuelfinish.SetActive(false);
    }

    // Update is called once per frame
    void Update () {
        if (current_car)
        {
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Car")
        {
            other.GetComponent<FuelDecrease>().enabled = true;
            // GetIn and FuelDecrease.getOut both use cameras[0], so the last car to enter decides
            // which camera they toggle.
            cameras[0] = other.gameObject.transform.GetChild(0).gameObject;
            btn.GetComponent<Button>().interactable = true;
            current_car = other.gameObject;
            // Parents the first on-foot object to the car so it travels with the car while hidden.
            FPSObj[0].transform.parent = other.transform;
            other.gameObject.GetComponent<RCC_CarControllerV3>().canControl = true;
            other.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        }
        // Runs for any collider, not only cars. A child slider at zero or below shows the
        // fuel-empty notice.
        Slider fuelSlider = other.gameObject.GetComponentInChildren<Slider>();
        if (fuelSlider != null && fuelSlider.value <= 0)
        {
            print("55555");
            fuelfinish.SetActive(true);
            // Invoke finds ok by its name string, so renaming ok breaks this without a compile
            // error.
            Invoke("ok", 2);
        }
        
    }

    public void GetIn()
    {

        cameras[0].SetActive(true);
        // Static flag read by every FuelDecrease's Update, so setting it starts fuel drain on each
        // enabled one.
        FuelDecrease.isperson = true;
        foreach (GameObject go in FPSObj)
        {
            go.SetActive(false);
        }
        crosshair.SetActive(false);
        HUD.SetActive(true);
        if (GameObject.FindGameObjectWithTag("CrossHair") != null)
        {
            GameObject.FindGameObjectWithTag("CrossHair").SetActive(false);
        }
    }

    void OnTriggerExit(Collider other)
    {

        if (other.gameObject.tag == "Car")
        {
            btn.GetComponent<Button>().interactable = false;
            other.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            other.GetComponent<FuelDecrease>().enabled = false;
            crosshair.SetActive(true);
        }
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
