/*
 * Flips both cameras' enabled flags, so with exactly one on, they swap.
 */
using UnityEngine;

public class CameraSwitchScript : MonoBehaviour
{
    public Camera camera1;
    public Camera camera2;

    public void SwitchCameras()
    {
        camera1.enabled = !camera1.enabled;
        camera2.enabled = !camera2.enabled;
    }
}
