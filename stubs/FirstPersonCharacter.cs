// Stand-ins for the first-person character asset's player and weapon scripts: no movement or
// shooting here, only the health and kill count the level's HUD reads.
using UnityEngine;

public class FPSPlayer : MonoBehaviour {
    public static FPSPlayer instance;
    public float hitPoints = 100;

    void Awake() {
        instance = this;
    }
}

public class WeaponBehavior : MonoBehaviour {
    public static int t_kill;
}
