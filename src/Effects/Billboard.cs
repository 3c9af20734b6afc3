/*
 * Turns this object to face the main camera every frame.
 */
using UnityEngine;

namespace Effects
{
    public class Billboard : MonoBehaviour
    {
        void Update()
        {
            transform.LookAt(Camera.main.transform);
        }
    }
}
