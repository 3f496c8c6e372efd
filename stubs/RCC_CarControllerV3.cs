// Stand-in for the Realistic Car Controller asset's car script: no car physics here, only the
// switch that lets the player drive the car.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour {
    public bool canControl;
}
