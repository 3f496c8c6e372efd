/*
 * On each primary-button press, casts a ray from the main camera through the pointer and moves
 * this object onto the surface it hits. setTargetOn is then told to target this object.
 */
using UnityEngine;

namespace UnityStandardAssets.SceneUtils
{
    public class PlaceTargetWithMouse : MonoBehaviour
    {
        public GameObject setTargetOn;
        public float surfaceOffset = 1.5f;

        // Update is called once per frame
        private void Update()
        {
            if (!ControlFreak2.CF2Input.GetMouseButtonDown(0))
            {
                return;
            }

            Ray ray = Camera.main.ScreenPointToRay (ControlFreak2.CF2Input.mousePosition);
            RaycastHit hit;
            if (!Physics.Raycast(ray, out hit))
            {
                return;
            }

            // Lifts the object along the surface normal; on flat ground at height 0 with offset
            // 1.5 it sits at height 1.5.
            transform.position = hit.point + hit.normal*surfaceOffset;
            if (setTargetOn != null)
            {
                // SendMessage calls any SetTarget method on setTargetOn's components by name.
                setTargetOn.SendMessage ("SetTarget", transform);
            }
        }
    }
}
