// Stand-in for the Control Freak 2 input asset: CF2Input hands on to the engine stand-in's mouse.
using UnityEngine;

namespace ControlFreak2 {
    public static class CF2Input {
        public static Vector3 mousePosition => Input.mousePosition;
        public static bool GetMouseButtonDown(int button) => Input.GetMouseButtonDown(button);
    }
}

namespace ControlFreak2.CrossPlatform {
}

namespace ControlFreak2.Demo {
}
